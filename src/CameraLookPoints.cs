/*
 * Holds six RENRELOR.CamLookPoint references set in the Unity inspector and exposes each through a
 * read-only property, so other code can read them but not reassign them.
 */
using UnityEngine;

public class CameraLookPoints : MonoBehaviour {
	/// <summary>
	/// These private fields are serialized so the inspector fills them; no code here assigns them.
	/// </summary>
	[SerializeField]
	RENRELOR.CamLookPoint engine;
	[SerializeField]
	RENRELOR.CamLookPoint cannon;
	[SerializeField]
	RENRELOR.CamLookPoint reloader;
	[SerializeField]
	RENRELOR.CamLookPoint armor;
	[SerializeField]
	RENRELOR.CamLookPoint tracks;
	[SerializeField]
	RENRELOR.CamLookPoint decal;

	public RENRELOR.CamLookPoint Decal {
		get {
			return decal;
		}
	}
	public RENRELOR.CamLookPoint Engine {
		get {
			return engine;
		}
	}

	public RENRELOR.CamLookPoint Cannon {
		get {
			return cannon;
		}
	}

	public RENRELOR.CamLookPoint Reloader {
		get {
			return reloader;
		}
	}
	public RENRELOR.CamLookPoint Armor {
		get {
			return armor;
		}
	}
	public RENRELOR.CamLookPoint Tracks {
		get {
			return tracks;
		}
	}
}
