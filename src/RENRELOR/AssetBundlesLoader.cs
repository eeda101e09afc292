/*
 * Downloads or reads a fixed set of asset bundles once the server list approves a server, reports
 * progress to subscribers, and serves assets out of the loaded bundles by type and path. Awake
 * registers the instance in StaticContainer, and Start builds the lookup and subscribes to the
 * server list and the UI. A ServerApproved message starts the Loading coroutine, which tries a
 * local file for each bundle and falls back to a server download. During downloads, progress is
 * pushed per frame through PreLoading messages. A PreLoading message with true and 1.0 is sent
 * once the averaged progress reaches 0.99.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.Networking;

namespace RENRELOR
{
  public class AssetBundlesLoader : MonoBehaviour, IAssetBundlesLoader, IStatic, ISender, ISubscriber
  {
    [SerializeField]
    private string        url = "https://cdn.example/tankforce/assets";
    [SerializeField]
    private AssetBundleData[] bundles;
    [SerializeField]
    private uint          bundleVersion;
    [SerializeField]
    private bool          debug = true;
    private Dictionary<AssetBundleType, AssetBundleData>  dictionary;
    private List<ISubscriber>                               subscribers;

    /// <summary>
    /// Averages all bundle progress values by adding each one divided by the count; with four
    /// bundles at 1, 1, 0.5 and 0 this gives 0.25 + 0.25 + 0.125 + 0 = 0.625. An empty array gives
    /// 0, so Loaded stays false.
    /// </summary>
    private float SummaryProgress
    {
      get
      {
        float summaryProgress   = 0.0f;
        for (int i = 0; i < bundles.Length; i++)
        {
          summaryProgress      += bundles[i].Progress / bundles.Length;
        }
        return summaryProgress;
      }
    }

    public bool Loaded
    {
      get { return SummaryProgress >= 0.99f; }
    }

    public bool IsEmpty
    {
      get { return false; }
    }

    public StaticType StaticType
    {
      get { return RENRELOR.StaticType.AssetBundlesLoader; }
    }

    public void SaveInstance()
    {
      StaticContainer.Set(StaticType, this);
    }

    public void DeleteInstance()
    {
      StaticContainer.Set(StaticType, null);
    }

    public string           Description
    {
      get { return "[" + GetType().Name + "] " + name; }
      // Renames the GameObject, since a component's name is its GameObject's name.
      set { name = value; }
    }

    public List<ISubscriber> Subscribers
    {
      get
      {
        if (subscribers == null)
        {
          subscribers = new List<ISubscriber>();
        }
        return subscribers;
      }
    }

    /// <summary>
    /// Duplicates are ignored, so the UI added both in Start and in Reaction is notified only once
    /// per event.
    /// </summary>
    public void AddSubscriber(ISubscriber subscriber)
    {
      if (Subscribers.Contains(subscriber))
      {
        return;
      }
      Subscribers.Add(subscriber);
    }

    public void RemoveSubscriber(ISubscriber subscriber)
    {
      Subscribers.Remove(subscriber);
    }

    public void Event(Message message, params object[] parameters)
    {
      // Count is read again on each pass, so subscribers added during a reaction are reached in
      // the same loop.
      for (int i = 0; i < Subscribers.Count; i++)
      {
        Subscribers[i].Reaction(message, parameters);
      }
    }

    public void Reaction(Message message, params object[] parameters)
    {
      // Runs only on server approval. The Loading coroutine runs synchronously until its first
      // yield, so bundles found on disk are processed before the CheckComplete call below.
      if (message != Message.ServerApproved) return;
      AddSubscriber(RENRELOR.StaticType.UI.Instance());
      Event(Message.LayoutRequest, PSYWindow.Loader);
      StartCoroutine(Loading());
      CheckComplete();
    }

    private void Awake()
    {
      SaveInstance();
      DontDestroyOnLoad(this);
    }

    private void OnDestroy()
    {
      DeleteInstance();
      RENRELOR.StaticType.ServerList.RemoveSubscriber(this);
    }

    private void Start()
    {
      // Created in Start rather than in Awake, so Get called before Start logs an error and
      // returns null.
      dictionary                = new Dictionary<AssetBundleType, AssetBundleData>();
      RENRELOR.StaticType.ServerList.AddSubscriber(this);
      AddSubscriber(RENRELOR.StaticType.UI.Instance());
    }

    private void CheckComplete()
    {
      if (SummaryProgress >= 0.99f)
      {
        Event(Message.PreLoading, true, 1.0f);
      }
    }

    private IEnumerator Loading()
    {
      for (int i = 0; i < bundles.Length; i++)
      {
        // Bundles that already hold an AssetBundle are not loaded again, but they are still
        // registered in the lookup. A bundle in a local file is not downloaded.
        if (bundles[i].Bundle == null)
        {
          bundles[i].Bundle     = LoadFromFile(bundles[i].Path);
        }
        if (bundles[i].Bundle == null)
        {
          // Waits for each download before moving on, so bundles are fetched one at a time in
          // array order.
          yield return StartCoroutine(LoadFromServer(bundles[i]));
        }
        // The entry is stored even when loading failed, which is why Get checks Loaded before
        // using the bundle.
        dictionary[bundles[i].Type] = bundles[i];

      }
      CheckComplete();
    }

    private string ToStringDict(Dictionary<string, string> dictionary)
    {
      string message          = string.Empty;
      foreach (var pair in dictionary)
      {
        message              += pair.Key + ": " + pair.Value + "\n";
      }
      return message;
    }

    private IEnumerator Progress(AssetBundleData bundleData, UnityWebRequest request)
    {
      while (!request.isDone)
      {
        // Negative progress values are skipped; the loop polls once per frame until the request
        // finishes.
        if (request.downloadProgress >= 0.0f)
        {
          SendProgress(bundleData, request);
          Event(Message.PreLoading, bundleData.Type.ToString(), SummaryProgress);
        }
        yield return null;
      }

      SendProgress(bundleData, request);
      Event(Message.PreLoading, bundleData.Type.ToString(), SummaryProgress);
    }

    private void SendProgress(AssetBundleData bundleData, UnityWebRequest request)
    {
      bundleData.Progress     = request.downloadProgress;
      bundleData.Bytes        = request.downloadedBytes;

      if (RENRELOR.StaticType.DevelopmentData.Instance<IDevelopmentData>().DebugOn)
      {
        // The integer division rounds down to whole megabytes, so 5,500,000 bytes shows as 5 Mb.
        PSYGUI.Debug(bundleData.Type.ToString(), (int)(bundleData.Progress * 100.0f) + "% (" + bundleData.Bytes / 1024 / 1024 + " Mb)");
      }
    }

    private IEnumerator LoadFromServer(AssetBundleData bundleData)
    {
      // Builds the address as base url, bundle version, platform name and bundle path, separated
      // by slashes.
      var path                = url + "/" + bundleVersion + "/" + StaticType.DevelopmentData.Instance<IDevelopmentData>().Platform + "/" + bundleData.Path;

      // A CRC of 0 asks Unity to skip the checksum check; bundleData.Version selects the cached
      // copy.
      var request             = UnityWebRequest.GetAssetBundle(path, bundleData.Version, 0);

      if (debug)
      {
        Debug.LogErrorFormat("Try to load asset from server '{0}', '{1}'", bundleData.Type, path);
      }

      var coroutine           = StartCoroutine(Progress(bundleData, request));
      yield return request.Send();
      if (request.isError)
      {
        Debug.LogErrorFormat("Error on load '{0}' from '{1}' is '{2}'", bundleData.Type, path, request.error);
      }

      AssetBundle assetBundle = null;

      try
      {
        // A failed parse is caught and leaves assetBundle null, so the steps below still run.
        assetBundle           = DownloadHandlerAssetBundle.GetContent(request);
      }
      catch
      {
        Debug.LogError("Error on parce bundles from request! Sounds and effects will be absent!");
      }

      if (assetBundle == null)
      {
        Debug.LogErrorFormat("Bundle is null on load '{0}' from '{1}' is '{2}'", bundleData.Type, path, "!");
        PSYGUI.Debug(bundleData.Type.ToString(), "NULL");
      }
      // The polling coroutine is stopped before the last progress report, so only that report
      // remains.
      if (coroutine != null)
      {
        StopCoroutine(coroutine);
      }
      SendProgress(bundleData, request);
      // Set to 1 even after a failure, so a missing bundle does not keep the summed progress below
      // the 0.99 threshold.
      bundleData.Progress     = 1.0f;
      bundleData.Bundle       = assetBundle;
      CheckComplete();
      if (debug)
      {
        Debug.LogErrorFormat("Loading done! asset from server '{0}', '{1}'".FormatString("color:green"), bundleData.Type, path);
      }
    }

    private AssetBundle LoadFromFile(string path)
    {
      // An empty path returns null, and Loading then downloads that bundle instead.
      if (path.IsNullOrEmpty())
      {
        return null;
      }

      string bundlePath       = Path.Combine(Application.persistentDataPath, "assetbundles");

      // In the editor, bundles are read from StreamingAssets; elsewhere they are read from an
      // "assetbundles" folder under persistentDataPath.
      if (Application.isEditor)
      {
        bundlePath            = Application.streamingAssetsPath;
      }
      bundlePath              = Path.Combine(bundlePath, path);

      if (debug)
      {
        Debug.LogErrorFormat("Try to load from file '{0}': '{1}'", path, bundlePath);
      }

      return AssetBundle.LoadFromFile(bundlePath);
    }

    public T Get<T>(AssetBundleType type, string path) where T : Object
    {
      if (dictionary == null)
      {
        Debug.LogError("Dicionary is null");
        return null;
      }

      AssetBundleData bundleData  = null;
      if (!dictionary.TryGetValue(type, out bundleData))
      {
        Debug.LogWarningFormat("Bundles data '{0}' is not found!", type);
        return null;
      }

      if (!bundleData.Loaded)
      {
        Debug.LogErrorFormat("Bundles data '{0}' is not loaded yet!", type);
        return null;
      }

      // Lowercases the path and wraps it in the bundle's internal prefix and extension; with path
      // "Sounds/Shot" and extension ".prefab" the lookup key is
      // "assets/_assetbundles/sounds/shot.prefab".
      string lowerCasePath    = "assets/_assetbundles/" + path.ToLower() + bundleData.Extension;

      if (debug)
      {
        Debug.LogErrorFormat("Try to load '{0}': '{1}'", type, lowerCasePath);
      }
      return bundleData.Bundle.LoadAsset<T>(lowerCasePath);
    }
  }
}
