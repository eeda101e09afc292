/*
 * Helpers for driving menu UI in tests. Scene resets the host, data folder, platform and battle
 * flag, then loads the menus. Open instantiates a panel prefab, activates it, optionally sets it
 * up, and steps the host before handing it back. Click, Children and Widget let tests press
 * controls and read their shown values.
 */
using System;
using System.IO;
using System.Linq;
using RENRELOR;
using TelroNo;
using UnityEngine;

public static class UITest
{
    public static void Scene()
    {
        Host.Clear();
        Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "ui-tests", Guid.NewGuid().ToString("N"));
        Application.platform = RuntimePlatform.LinuxPlayer;
        ARGUEManager.IsBattle = false;
        Menus.Load();
    }

    public static T Open<T>(string prefab, PSYParams param) where T : ARController
    {
        ARController panel = PSYPrefabs.Instantiate(prefab, null);
        panel.gameObject.SetActive(true);
        // With null params, Setup is skipped and the panel keeps its prefab state.
        if (param != null) panel.Setup(param);
        Host.Step(0.1f);
        // The cast throws if the prefab's controller is not a T.
        return (T)panel;
    }

    public static void Click(Component target)
    {
        // The target's GameObject must carry an ARController; otherwise GetComponent gives null
        // and the call fails.
        target.GetComponent<ARController>().view.Perform(PSYViewEvent.Click);
    }

    public static ARController[] Children(Component parent)
    {
        // Only direct children are taken, in hierarchy order, and those without an ARController
        // are skipped.
        return parent.transform.Cast<Transform>().Select(t => t.GetComponent<ARController>()).Where(c => c != null).ToArray();
    }

    public static object Widget(ARController c, string name)
    {
        return c.view.GetWidget(name).Value;
    }
}
