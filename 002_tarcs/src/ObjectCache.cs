/*
 * Holds objects by string key in a Hashtable. Cache throws on a duplicate key; Get and GetDirectly
 * both give null for a missing key; Remove reports whether the key was there.
 */
using System;
using System.Collections;
public class ObjectCache
{
	Hashtable cacheContainer = new Hashtable();

	public ObjectCache()
	{ }
	public void Cache(string iKey, object iObject)
	{
		if (isExist(iKey))
			throw new Exception (string.Format("the key '{0}' is Exist", iKey));
		cacheContainer.Add(iKey, iObject);
	}
	public object GetDirectly(string iKey)
	{
		return cacheContainer[iKey];
	}
	public object Get(string iKey)
	{
		if (isExist(iKey))
			return cacheContainer[iKey];
		else
			return null;
	}
	public bool isExist(string iKey)
	{
		return cacheContainer.ContainsKey(iKey);
	}
	public bool Remove(string iKey)
	{
		if (isExist(iKey))
		{
			cacheContainer.Remove(iKey);
			return true;
		}
		else
			return false;
	}
	public void Clear()
	{
		cacheContainer.Clear();
	}
}
