/*
 * Builds a row of equal-width tabs with separators between them, sized to the panel and animated
 * open from its centre. Set runs first: it picks the selected tab, the disabled tabs, the tab
 * count and the localisation and icon keys, taken from an enum type or from string lists. OnStart
 * then creates the separators and tabs from that state, and OnSetup passes badge and order numbers
 * to the tabs it has already created.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using TelroNo;

namespace RENRELOR
{
	public class PanelTitle : ARController
	{
		public int width;					
		public int count;
		public float time = 0.5f;
		public float globalDelay;
		public int maxItemWidth = 360;
		public PSYItem itemType = PSYItem.Tab;
		public List<string> texts = new List<string> ();
		public GameObject separatorPrefab;
		public Color color2 = Color.white;
		public List<ARController> items = new List<ARController> ();
		List<int> inactive = new List<int> ();
		List<ARController> separators = new List<ARController> ();
		List<string> icons;

		public int autoClick;
		public bool textOnly;
		int height;

		protected override void OnStart ()
		{
			// Width is capped at maxItemWidth per tab: with 3 tabs and maxItemWidth 360 the cap is
			// 1080, so a 900-wide rect gives 900.
			width = Mathf.Min (maxItemWidth*count, (int)Rect.rect.width);
			PSYDebug.Log (PSYDebug.Source.Temp, "{0} {1}", maxItemWidth*count, (int)Rect.rect.width);
			height = (int)GetComponent<RectTransform> ().sizeDelta.y;
			view.SetWidget ("Frame", new Vector2 (0, height), false);
			view.SetAnimationValue (PSYAnimationEvent.Open, PSYAnimation.Type.Size, new Vector4 (width, height, 0, 0));
			view.SetAnimationTime (PSYAnimationEvent.Open, time);
			view.SetAnimationGlobalDelay (PSYAnimationEvent.Open, globalDelay);				
			ARController child = null;
			for (int i = 0; i < count-1; i++) {				
				child = (ARController)AddChild (PSYItem.TitleSeparator);	
				child.name = "Separator_" + i;
				child.transform.SetParent (transform);
				child.GetComponent<RectTransform> ().sizeDelta = new Vector2 (2, height);				
				// Separators alternate right and left of the centre. With 4 tabs and width 1200
				// (300 each), i = 0, 1, 2 land at 0, -300 and 300. With 3 tabs and width 900, the
				// half-tab offset of 150 puts i = 0, 1 at 150 and -150.
				child.GetComponent<RectTransform> ().anchoredPosition3D = new Vector3 (((i%2!=0) ? -(i/2+1): (i/2))*width/count + (count%2!=1 ? 0 : width/count/2), 0, 0);
				separators.Add (child);
				if (textOnly || itemType== PSYItem.TabRating)
					child.view.SetWidget ("Line", PSYTools.SetAlpha (color2, 0), false);
				// Separators at the same distance from the centre get the same delay, and the
				// delay grows outward. With 4 texts and time 0.5, i = 0 gets 0 and i = 1 and 2 get
				// 0.25. With 3 texts both separators get about 0.167.
				child.view.SetAnimationDelay (PSYAnimationEvent.Open, globalDelay + (float)((i+((texts.Count%2!=0)?0:1))/2*2+1-((texts.Count%2!=0)?0:1))/texts.Count*time);
			}

			for (int i = 0; i < count; i++) {
				child = (ARController)AddChild (itemType);				
				child.view.index = i;
				// Tab centres are spread evenly across the width: with 3 tabs and width 900 they
				// sit at -300, 0 and 300.
				child.GetComponent<RectTransform> ().anchoredPosition3D = new Vector3 (- width/2 +(i+0.5f)/count*width, 0, 0);
				child.GetComponent<RectTransform> ().sizeDelta = new Vector2 (width/count, height);

                child.view.SetWidget ("Text", texts [i], false);
				child.view.SetAnimationGlobalDelay (PSYAnimationEvent.Open, globalDelay + 0.3f);
				if (textOnly) {
					child.view.GetWidget ("Text").SetYPos (2);
					child.view.SetWidget ("Background", color2, false);
					child.monopolist = true;
				} else {
					// icons is filled only by Set, so the icon branch depends on Set having run.
					Sprite sprite = ARGUETools.LoadSprite (icons [i]);
					// A null sprite or one named "Missing" hides the icon and centres the text
					// instead.
					if (sprite == null || sprite.name == "Missing") {
						child.view.HideWidget ("Icon", false);
						child.view.GetWidget ("Text").SetPos (Vector3.zero);
					} else
						child.view.SetWidget ("Icon", sprite, true);
				}

				items.Add (child);
				if (inactive != null && inactive.Contains (i))
					child.view.Disable (false);
				
				if (i == autoClick)
					child.view.isSelectedOnStart = true;
			}
		}
		protected override void OnSetup (PSYParams param)
		{
			// The first int list holds badges and the second (index 1) holds orders; both need an
			// entry for every created tab.
			if (!param.Contains<List<int>>())
				return;			
			for (int i = 0; i < items.Count; i++) {                
                int badge = param.Get<List<int>>()[i];
                int order = param.Get<List<int>>(1)[i];
				items [i].Setup (PSYParams.New (badge, order));
			}
        }
		public override void Set (PSYParams param)
		{
			if (param.Contains<int> ()) {
				autoClick = param.Get<int> ();
				PSYDebug.Log (PSYDebug.Source.Temp, "autoClick {0}", autoClick);
			}
			// This may be null, which is why OnStart checks inactive for null before use.
			inactive = param.Get<List<int>> ();
			icons = new List<string> ();
			Type enumType = param.Get<Type> ();
			if (enumType != null) {
				// In enum mode each name gives an icon key "<Enum>_<name>" and a text key
				// "UI_Tab_<Enum>_<name>", or "UI_<string>_<name>" when a string parameter is
				// given.
				texts = PSYTools.EnumToStringList (enumType);
				count = PSYTools.EnumSize (enumType);
				for (int i = 0; i < texts.Count; i++) {
					icons.Add (enumType.ToString ().Replace("RENRELOR.","") + "_" + texts [i]);
					texts [i] = "UI_" + (!param.Contains<string>() ? "Tab_" + enumType.ToString ().Replace ("RENRELOR.", "") : param.String) + "_" + texts [i];
				}

			} else {
				texts = param.Get<List<string>> ();
				count = texts.Count;
				for (int i = 0; i < count; i++) {
					icons.Add (param.String + "_"+ texts[i]);
					texts [i] = "UI_" + texts[i];
				}
				// An optional second string list replaces the icon keys built from param.String.
				if (param.Get<List<string>> (1) != null)
					icons = param.Get<List<string>> (1);
			}
		}

		public void ChangeTab (int index)
		{
			// An index past the end is clamped to the last tab.
			if (index >= items.Count)
				index = items.Count - 1;
			items [index].view.Select (false);
		}
	}
}
