/*
 * Fills a player statistics panel from an IUIStatistics object that OnSetup takes from its
 * parameters; Init then writes the rating, rank title, chevron icons and experience bar, and
 * creates one child per top statistic and per line statistic. Because Init reads content without a
 * null check, OnSetup has to run before it. Clicking a Rating or Toggle child opens the Ranks page
 * for the current chevron.
 */
using System.Collections.Generic;
using UnityEngine;
using TelroNo;

namespace RENRELOR
{
	public class PanelStat : ARController
	{
		private enum Lines {Hits,Damage,Accuracy,Shots,Frags,Deaths}
		private enum TopItems {WinRate,Battles,AvDamage,AvExp}

		public ARController panelC;
		public ARController panelTop;
		public ARController bar;
		public List<int> cPositions = new List<int> ();
		public List<int> topPositions = new List<int> ();

		IUIStatistics content;

		protected override void Init ()
		{
			ARController child = null;
			// The bar is opened only for the player's own statistics.
			if (content.Me)
				bar.view.Open (false);
			view.SetWidget ("Value", content.Rating , false);
			// The title key uses Chevron minus one, so Chevron 3 gives "UI_NameRank_2".
			view.SetWidget ("Title", "UI_NameRank_"+(content.Chevron-1) , false);
			panelTop.view.SetWidget ("Chevron", ARGUETools.LoadSprite ("Chevron_" + content.Chevron),false);
			bar.view.SetWidget ("Icon1",  ARGUETools.LoadSprite ("Chevron_" + content.Rank),false);
			bar.view.SetWidget ("Icon2",  ARGUETools.LoadSprite ("Chevron_" + (content.Rank+1)),false);
			bar.view.SetWidget ("Bar", content.Exp.Percent , false);
			// Setting anchorMin.x and anchorMax.x to the same fraction pins the thumb at that
			// point along the bar: a Percent of 0.4 puts it 40% of the way across.
			bar.view.GetWidget ("Thumb").Rect.anchorMin = new Vector2 (content.Exp.Percent, 0);
			bar.view.GetWidget ("Thumb").Rect.anchorMax = new Vector2 (content.Exp.Percent, 1);
			bar.view.SetWidget ("Text", "" , false);

			for (int i = 0; i < content.StatisticItemsTop.Count; i++) {
				IUIStatItem item = content.StatisticItemsTop[i];
				child = (ARController)panelTop.AddChild (PSYItem.StatTopItem, null, "Stat" + i);				
				child.view.SetWidget ("Icon", ARGUETools.LoadSprite ("Stat", "Stat_" + item.Parameter), true); 
				child.view.SetWidget ("Text", "Stat_" + item.Parameter, false);
				child.view.SetWidget ("Value", item.ValueInt,false);
				// topPositions needs at least as many entries as there are top items, or indexing
				// throws.
				child.transform.localPosition = new Vector3 (topPositions [i], 0, 0);
			}
			for (int i = 0; i < content.StatisticItemsLines.Count; i++) {
				IUIStatItem item = content.StatisticItemsLines[i];
				child = (ARController)panelC.AddChild (PSYItem.StatLine, null,"Stat"+i);				
				child.view.SetWidget ("Icon", ARGUETools.LoadSprite ("Stat","Stat_"+item.Parameter), true); 
				child.view.SetWidget ("Text", "Stat_"+item.Parameter, false);
				child.view.SetWidget ("Value", item.ValueInt,false);
				// Lines are split into two columns of three: for i = 4 the index is 1, x is 570
				// and y is cPositions[4]; cPositions needs an entry per line.
				child.view.index = i%3;
				child.transform.localPosition = new Vector3 (i<3 ? -530 : 570, cPositions [i], 0);
			}
		}
		protected override void OnSetup (PSYParams param)
		{
			content = param.Get<IUIStatistics> ();
		}
		protected override void OnChildClick (PSYViewEventArgs e)
		{
			switch (e.item) {
			case PSYItem.Rating:
			case PSYItem.Toggle:
				ARGUEManager.Layout (ARPage.Ranks, PSYParams.New(content.Chevron));
				break;
			}
		}
	}
}
