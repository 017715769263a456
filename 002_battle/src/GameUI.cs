/*
 * Opens, tracks and closes UI panels on top of the PanelStack singleton. Open takes a panel's
 * prefab from the PanelPrefabs cache, or else loads it through ResourceManager, and parents it
 * under the panel root. It pushes the panel onto the stack, puts its Canvas on the shared camera
 * and sorts it above every open panel on the same sorting layer before calling Create. Camera must
 * be set before the first Open, because Instantiate reads its orthographic flag. GameUICache
 * separately keeps a LIFO list of panel ids with their open parameters, plus two single jump
 * slots.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using pb;

public class ResourceManager
{
	/// <summary>
	/// The source depends on config: with UseAssetBundle the path and name go to
	/// AssetBundleManager, otherwise they are joined into one Resources path.
	/// </summary>
	public static UnityEngine.Object Load(string path, string name)
	{
		UnityEngine.Object result;
		if (GameConfig.LocalCfg.UseAssetBundle)
		{
			result = AssetBundleManager.LoadAsset(path, name);
		}
		else
		{
			result = UnityEngine.Resources.Load(FileUtility.PathCombine(new string[]
			{
				path,
				name
			}));
		}
		return result;
	}
}

public class GameUI
{
	private static Dictionary<garravex.PanelId, UnityEngine.Object> mPanelPrefabs = new Dictionary<garravex.PanelId, UnityEngine.Object>();

	private static Camera mCamera = null;

	private static Transform mPanelRoot = null;

	public static Camera Camera
	{
		get
		{
			return GameUI.mCamera;
		}
		set
		{
			GameUI.mCamera = value;
		}
	}

	public static Transform PanelRoot
	{
		set
		{
			GameUI.mPanelRoot = value;
		}
	}

	public static Dictionary<garravex.PanelId, UnityEngine.Object> PanelPrefabs
	{
		get
		{
			return GameUI.mPanelPrefabs;
		}
	}

	/// <summary>
	/// Takes the highest sortingOrder among open panels on this layer. The seed 0 means that an
	/// empty layer, or one whose orders are all 0 or below, yields 0, which Instantiate treats as
	/// an empty layer.
	/// </summary>
	private static int GetLayerCurrentOrderMax(SortingLayer sortingLayer)
	{
		List<PanelBase> stacks = Singleton<PanelStack>.Instance.Stacks;
		return (from v in stacks
		where sortingLayer == v.DbcPanel.sorting_layer
		select v).Aggregate(0, (int current, PanelBase v) => Mathf.Max(current, v.Canvas.sortingOrder));
	}

	private static UnityEngine.Object GetPrefab(garravex.Panel dbcPanel)
	{
		UnityEngine.Object result;
		if (GameUI.mPanelPrefabs.TryGetValue(dbcPanel.id, out result))
		{
			return result;
		}
		return ResourceManager.Load(dbcPanel.prefab_path, dbcPanel.prefab_name);
	}

	private static PanelBase Instantiate(garravex.PanelId id, params object[] param)
	{
		garravex.Panel panel = DbcManager.GetPanel(id);
		UnityEngine.Object prefab = GameUI.GetPrefab(panel);
		// A null load, or any asset that is not exactly a GameObject, is logged and the caller
		// gets null.
		if (null == prefab || typeof(GameObject) != prefab.GetType())
		{
			Debugger.LogError("面板预制体加载失败，面板Id：" + panel.id);
			return null;
		}
		// This is read before PushNode so that the new panel's own canvas order is not counted in
		// the maximum.
		int layerCurrentOrderMax = GameUI.GetLayerCurrentOrderMax(panel.sorting_layer);
		GameObject gameObject = UnityEngine.Object.Instantiate(prefab) as GameObject;
		gameObject.transform.SetParent(GameUI.mPanelRoot);
		gameObject.transform.localScale = Vector3.one;
		gameObject.transform.localPosition = Vector2.zero;
		PanelBase panelBase = gameObject.GetComponent<PanelBase>();
		Singleton<PanelStack>.Instance.PushNode(panelBase);
		Canvas canvas = gameObject.GetComponent<Canvas>();
		canvas.renderMode = RenderMode.ScreenSpaceCamera;
		canvas.worldCamera = GameUI.mCamera;
		// Perspective cameras get a plane distance of 100, orthographic ones 0.
		canvas.planeDistance = (float)((!GameUI.mCamera.orthographic) ? 100 : 0);
		if (layerCurrentOrderMax == 0)
		{
			int num;
			// The first panel on a layer starts at the configured order; a layer missing from
			// SortingLayer2OrderStart leaves num at 0.
			GameConfig.SortingLayer2OrderStart.TryGetValue(panel.sorting_layer, out num);
			canvas.sortingOrder = num;
		}
		else
		{
			// The new panel stacks above the highest one: with a maximum of 30 and an increment of
			// 10, it gets 40.
			canvas.sortingOrder = layerCurrentOrderMax + Const.UISortingOrderIncrement;
		}
		panelBase.Create(canvas, panel, param);
		return panelBase;
	}

	public static PanelBase Get(garravex.PanelId id)
	{
		return Singleton<PanelStack>.Instance.GetNode(id);
	}

	public static PanelBase Open(garravex.PanelId id, params object[] param)
	{
		return GameUI.Instantiate(id, param);
	}

	public static void Close(garravex.PanelId id)
	{
		// A null pop means the panel was not on the stack, so only a log is written and nothing is
		// closed.
		PanelBase panelBase = Singleton<PanelStack>.Instance.PopNode(id);
		if (null == panelBase)
		{
			Debugger.Log("面板不存在：" + id);
			return;
		}
		panelBase.Close();
	}

	public static void CloseAll()
	{
		while (!Singleton<PanelStack>.Instance.Empty())
		{
			PanelBase panelBase = Singleton<PanelStack>.Instance.PopNode();
			panelBase.Close();
		}
	}

	public static bool IsOpened(garravex.PanelId panelId)
	{
		List<PanelBase> stacks = Singleton<PanelStack>.Instance.Stacks;
		return (from v in stacks
		where panelId == v.DbcPanel.id
		select v).Any<PanelBase>();
	}

	public static bool IsAnyPanelFullScreen()
	{
		List<PanelBase> stacks = Singleton<PanelStack>.Instance.Stacks;
		return (from v in stacks
		where v.DbcPanel.is_full_screen
		select v).Any<PanelBase>();
	}

	public static bool Empty()
	{
		return Singleton<PanelStack>.Instance.Empty();
	}

	public static void ClearStack()
	{
		// Unlike CloseAll, this method calls no Close on the panels.
		Singleton<PanelStack>.Instance.Clear();
	}
}

public class GameUICache : Singleton<GameUICache>
{
	public class Node
	{
		public garravex.PanelId PanelId;

		public object[] ParamList;
	}

	private GameUICache.Node mBattleJump;

	private GameUICache.Node mGuildBattleJump;

	private List<GameUICache.Node> mNodeList = new List<GameUICache.Node>();

	public GameUICache.Node BattleJump
	{
		get
		{
			return this.mBattleJump;
		}
		set
		{
			this.mBattleJump = value;
		}
	}

	public GameUICache.Node GuildBattleJump
	{
		get
		{
			return this.mGuildBattleJump;
		}
		set
		{
			this.mGuildBattleJump = value;
		}
	}

	public void PushNode(garravex.PanelId panelId, object[] paramList)
	{
		this.mNodeList.Add(new GameUICache.Node
		{
			PanelId = panelId,
			ParamList = paramList
		});
	}

	/// <summary>
	/// Returns the most recently pushed node and removes it, or returns null when the list is
	/// empty.
	/// </summary>
	public GameUICache.Node PopNode()
	{
		if (this.mNodeList.Count > 0)
		{
			GameUICache.Node result = this.mNodeList[this.mNodeList.Count - 1];
			this.mNodeList.RemoveAt(this.mNodeList.Count - 1);
			return result;
		}
		return null;
	}

	public void RemoveNode(garravex.PanelId panelId)
	{
		// Scans from the oldest entry and removes only the first node with this id.
		for (int i = 0; i < this.mNodeList.Count; i++)
		{
			if (this.mNodeList[i].PanelId == panelId)
			{
				this.mNodeList.RemoveAt(i);
				break;
			}
		}
	}

	public void Clear()
	{
		this.mNodeList.Clear();
	}
}
