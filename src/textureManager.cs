/*
 * Caches card textures by name with a first-in, first-out cap. TextureManager holds two caches:
 * card loads through Resources.Load and keeps 15 textures, cardHD loads ".jpg" files through
 * ResManager and keeps 5. A request applies a cached texture at once, loads it synchronously, or
 * queues the UITexture or callback until OnIconLoadOK delivers it. AddTex stores each new texture
 * and evicts the oldest once the cap is passed.
 */
using UnityEngine;
using System.Collections.Generic;

public class TextureManager
{
	protected static TextureManager instance;
	public static TextureManager Instance
	{
		get { if (instance == null) instance = new TextureManager(); return instance; }
	}

	public TextureInfo card = new TextureInfo(Config.GetCardPath(), 15);
	public TextureInfo cardHD = new TextureInfo(Config.GetHDCardPath(), 5, 1);


	public void ClearCache()
	{
		card.ClearCache();
		cardHD.ClearCache();
	}
}

public class TextureInfo
{
	public delegate void TextureDelegate(Texture param);

	public TextureInfo(string folder, int texMax, int type = 0)
	{
		this.folder = folder; this.texMax = texMax; this.type = type;
	}

	private string folder;
	/// <summary>
	/// UITextures and callbacks waiting on each name for asset-bundle loads; OnIconLoadOK empties
	/// them when the load arrives.
	/// </summary>
	private Dictionary<string, List<UITexture>> texDic = new Dictionary<string, List<UITexture>>();
	private Dictionary<string, List<TextureDelegate>> callBackDic = new Dictionary<string, List<TextureDelegate>>();
	private Dictionary<string, UnityEngine.Texture> texAssetDic = new Dictionary<string, UnityEngine.Texture>();
	/// <summary>
	/// Insertion order of the cached names, used to evict the oldest; it holds the same keys as
	/// texAssetDic.
	/// </summary>
	private Queue<string> texQue = new Queue<string>();
	private int texMax;
	//0: Resources.Load资源缓存; 1: AssetBundle资源缓存
	private int type;

	/// <summary>
	/// Unloads (type 0) or destroys (type 1) every cached texture except the names in ignores. The
	/// kept textures form the new cache and queue, in dictionary order.
	/// </summary>
	public void ClearCache(List<string> ignores = null)
	{
		Dictionary<string, UnityEngine.Texture> col = null;
		texQue.Clear();
		foreach (string key in texAssetDic.Keys)
		{
			UnityEngine.Texture tex = texAssetDic[key];
			if (ignores == null || !ignores.Contains(key)) 
			{
				if (type == 0) Resources.UnloadAsset(tex);
				else Object.Destroy(tex);
			}
			else
			{
				if (col == null) col = new Dictionary<string, UnityEngine.Texture>();
				col.Add(key, tex); 
				texQue.Enqueue(key);
			}
		}
		texAssetDic.Clear();
		if (col != null) texAssetDic = col;
	}

	public bool HasTexture(string name)
	{
		// Counts only finished, cached textures; a load still pending returns false.
		return texAssetDic.ContainsKey(name);
	}

	public void SetTexture(string name, TextureDelegate callBack)
	{
		if (callBack == null) return;
		if (texAssetDic.ContainsKey(name))
		{
			callBack(texAssetDic[name]);
			return;
		}

		// If Resources.Load finds nothing for the name, the callback is not called.
		if (type == 0) 
		{
			Texture2D tex = Resources.Load(folder + name) as Texture2D;
			if (tex != null) 
			{
				AddTex(name, tex);
				callBack(tex);
			}
		}
		else
		{
			if (!callBackDic.ContainsKey(name)) callBackDic.Add(name, new List<TextureDelegate>());
			if (!texDic.ContainsKey(name)) texDic.Add(name, new List<UITexture>());

			callBackDic[name].Add(callBack);
			// Each call issues its own request, even while one for the same name is pending; the
			// waiting lists collect every caller.
			ResManager.Instance.GetRes(folder + name + ".jpg", OnIconLoadOK, ResManager.LoadPriority.Immediate);
		}
	}

	public void SetTexture(string name, UITexture texComp)
	{
		if (texAssetDic.ContainsKey(name)) 
		{
			texComp.mainTexture = texAssetDic[name];
			return;
		}

		if (type == 0) 
		{
			Texture2D tex = Resources.Load(folder + name) as Texture2D;
			if (tex != null) 
			{
				AddTex(name, tex);
				texComp.mainTexture = tex;
			}
		}
		else
		{
			if (!callBackDic.ContainsKey(name)) callBackDic.Add(name, new List<TextureDelegate>());
			if (!texDic.ContainsKey(name)) texDic.Add(name, new List<UITexture>());

			texDic[name].Add(texComp);
			ResManager.Instance.GetRes(folder + name + ".jpg", OnIconLoadOK, ResManager.LoadPriority.Immediate);
		}
	}

	private void OnIconLoadOK(LoadHelper data)
	{
		// Recovers the cache key from the URL text between the last "/" and the last ".". For
		// example, ".../C405013.jpg" gives "C405013". A name that contains "/" would not match its
		// waiting lists.
		int index = data.Url.LastIndexOf ("/") + 1;
		int dot = data.Url.LastIndexOf (".");
		string name = data.Url.Substring(index, dot - index);

		Texture2D tex = data.www.texture; 

		// AddTex ignores a name already cached, so a second load of the same name keeps the first
		// texture in the cache while the new one is still applied to any waiters.
		AddTex(name, tex);

		List<UITexture> currls = texDic[name];
		for (int i = 0, max = currls.Count; i < max; i++)
		{
			currls[i].mainTexture = tex;
		}
		// Clearing the lists lets a later request for this name start a fresh wait.
		currls.Clear();
		
		List<TextureDelegate> ls = callBackDic[name];
		for (int i = 0, max = ls.Count; i < max; i++)
		{
			ls[i](tex);
		}
		ls.Clear();
	}

	private void AddTex(string name, UnityEngine.Texture tex)
	{
		if (texAssetDic.ContainsKey (name)) 
		    return;

		texAssetDic.Add(name, tex);
		texQue.Enqueue (name);
		// With texMax 15, adding a 16th name evicts the first one queued.
		if (texQue.Count > texMax) 
		{
			string key = texQue.Dequeue ();
			UnityEngine.Texture tmp = texAssetDic [key];
			texAssetDic.Remove(key);
			if (type == 0) Resources.UnloadAsset (tmp);
			else 
			{
				Object.Destroy (tmp);
				// Type 1 also calls Resources.UnloadUnusedAssets after each eviction.
				Resources.UnloadUnusedAssets();
			}
		}
	}
}
