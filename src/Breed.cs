/*
 * Keeps one shared registry of named BreedPool objects, created lazily by Instance. Create adds a
 * pool without checking whether the name already exists. Get returns the first pool with that
 * name, or null. The Remove methods clear each pool before dropping it from the list.
 */
using UnityEngine;
using System.Collections;

public class Breed 
{
	private ArrayList pools=new ArrayList();//---pools---
	public Breed() {
	}
	public static Breed instance=null;
	public static Breed Instance()
	{
		if(instance == null)
		{
			instance = new Breed(); 
		}
		return instance;
	}
	public BreedPool Create(string name, GameObject obj) {
		BreedPool bp = new BreedPool(name, obj);
		pools.Add(bp);
		return bp;
	}
	public void Remove(string name) {
		for (int i = 0; i < pools.Count; i++) 
		{
			BreedPool bp= pools[i] as BreedPool;
			if (bp.name == name)
			{
				bp.Clear();
				pools.RemoveAt(i);
			}
		}
	}
	public void RemoveAll()
	{
		// The loop walks backwards and rechecks the count because one Remove call can drop more
		// than one entry when names repeat.
		for(int i = pools.Count - 1;i >= 0;i--)
		{
			if(i >= pools.Count)
				continue;
			var bp=pools[i] as BreedPool;
			if(bp != null) {
				Remove(bp.name);
			}
		}
	}
	public void RemoveAllExcept(string name)
	{
		for(int i=pools.Count - 1;i>=0;i--){
			if(i >= pools.Count)
				continue;
			var bp = pools[i] as BreedPool;
			// Pools with the kept name are skipped; all the others go through Remove.
			if(bp != null && bp.name == name)
				continue;
			if(bp != null){
				this.Remove(bp.name);
			}
		}
	}
	public BreedPool Get(string name) {
		for (int i = 0; i < pools.Count; i++) 
		{
			if ((pools[i] as BreedPool).name == name)
			{
				return pools[i] as BreedPool;
			}
		}
		return null;
	}
	
}
