/*
 * Compares the latest node list with the local one, both held in TordaRixUpdatesData, to decide
 * which files to download and which to delete. If an earlier task recorded an error, the chain is
 * stopped. Otherwise keys are checked, and each new or changed entry goes into a map of key to
 * size. Local keys missing from the latest list go into a delete list. Both results are stored on
 * the shared data only when they are non-empty, then the next task runs.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using System.IO;

public class CompareFileMd5 : TordaRixUpdatesTask
{
	public CompareFileMd5(TordaRixUpdatesTask iNextTask) : base(iNextTask)
	{

	}
	
	protected override void Work()
	{
		// Any text in Error ends the run here, so no lists are built from a failed request.
		if (!string.IsNullOrEmpty(TordaRixUpdatesData.Instance.Error))
		{
			Stop();
			return;
		}

		if (null != TordaRixUpdatesData.Instance.DestList)
		{
			#region [Fix] Enumerator can't jump the queue.
			
			// Illegal keys are gathered and removed after each loop, because changing a Hashtable
			// while foreach enumerates it makes the enumerator throw.
			Dictionary<string, uint> _downloadList = new Dictionary<string, uint>();
			List<string> _deleteList = new List<string>();
			List<object> _illegalKeys = new List<object>();
			
			if (null == TordaRixUpdatesData.Instance.CurrentList)
			{
				foreach (DictionaryEntry item in TordaRixUpdatesData.Instance.DestList)
				{
					// "as string" gives null for non-string keys, so those keys are removed from
					// the list. Keys that resolve outside the asset folder are only skipped and
					// stay in the list.
					if (string.IsNullOrEmpty(item.Key as string))
					{
						TeldatiaDebug.LogWarning(string.Format("There is a illegal key({0}) in latest NodeList.", item.Key));
						_illegalKeys.Add(item.Key);
						continue;
					}

					if (!IsInsideAssetFolder(item.Key as string))
					{
						TeldatiaDebug.LogWarning(string.Format("There is a illegal key({0}) in latest NodeList.", item.Key));
						continue;
					}

					if (_downloadList.ContainsKey(item.Key as string))
					{
						TeldatiaDebug.LogWarning(string.Format("There is a same key({0}) in latest NodeList.", item.Key));
						continue;
					}
					
					// Element 0 of the value array must be a boxed double, as JSON numbers are
					// parsed, or the cast throws. For example, [1024.0, ...] gives size 1024. A
					// value that is not an ArrayList gives size 0.
					_downloadList.Add(item.Key as string, (item.Value is ArrayList) ? (uint)(double)(item.Value as ArrayList)[0] : 0);
				}

				foreach (object _key in _illegalKeys)
				{
					TordaRixUpdatesData.Instance.DestList.Remove(_key);
				}
			}
			else
			{
				// Every valid local key starts as a delete candidate. The latest-list pass below
				// takes back out each key it also finds, so only files that exist just locally are
				// left.
				foreach (DictionaryEntry item in TordaRixUpdatesData.Instance.CurrentList)
				{
					if (string.IsNullOrEmpty(item.Key as string))
					{
						TeldatiaDebug.LogWarning(string.Format("There is a illegal key({0}) in current NodeList.", item.Key));
						_illegalKeys.Add(item.Key);
						continue;
					}

					if (!IsInsideAssetFolder(item.Key as string))
					{
						TeldatiaDebug.LogWarning(string.Format("There is a illegal key({0}) in current NodeList.", item.Key));
						continue;
					}

					if (_deleteList.Contains(item.Key as string))
					{
						TeldatiaDebug.LogWarning(string.Format("There is a same key({0}) in current NodeList.", item.Key));
						continue;
					}

					_deleteList.Add(item.Key as string);
				}

				foreach (object _key in _illegalKeys)
				{
					TordaRixUpdatesData.Instance.CurrentList.Remove(_key);
				}
				// Cleared so the next pass removes only the latest list's own illegal keys.
				_illegalKeys.Clear();

				foreach (DictionaryEntry item in TordaRixUpdatesData.Instance.DestList)
				{
					if (string.IsNullOrEmpty(item.Key as string))
					{
						TeldatiaDebug.LogWarning(string.Format("There is a illegal key({0}) in latest NodeList.", item.Key));
						_illegalKeys.Add(item.Key);
						continue;
					}
					else if (!IsInsideAssetFolder(item.Key as string))
					{
						TeldatiaDebug.LogWarning(string.Format("There is a illegal key({0}) in latest NodeList.", item.Key));
						continue;
					}
					else if (_downloadList.ContainsKey(item.Key as string))
					{
						TeldatiaDebug.LogWarning(string.Format("There is a same key({0}) in latest NodeList.", item.Key));
						continue;
					}

					// Example: local a=[10,"x"] and latest a=[10,"x"], b=[5,"y"]. Here a leaves
					// the delete list and is skipped because its strings match, and b is
					// downloaded with size 5. If a's element 1 differed, a would be downloaded
					// too.
					if (_deleteList.Contains(item.Key as string))
					{
						_deleteList.Remove(item.Key as string);

						// The key is known to be in CurrentList because it was in _deleteList.
						// Both values must be ArrayLists with a string at index 1, or a cast
						// throws.
						if ((string)(TordaRixUpdatesData.Instance.CurrentList[item.Key] as ArrayList)[1] == (string)(item.Value as ArrayList)[1])
						{
							continue;
						}
					}

					_downloadList.Add(item.Key as string, (item.Value is ArrayList) ? (uint)(double)(item.Value as ArrayList)[0] : 0);
				}

				foreach (object _key in _illegalKeys)
				{
					TordaRixUpdatesData.Instance.DestList.Remove(_key);
				}
			}

			// When nothing changed, DownloadList and DeleteList stay null, as Init left them, so
			// readers test for null rather than for zero items.
			if (0 < _downloadList.Count)
			{
				TordaRixUpdatesData.Instance.DownloadList = _downloadList;
			}

			if (0 < _deleteList.Count)
			{
				TordaRixUpdatesData.Instance.DeleteList = _deleteList;
			}
			#endregion
		}
		
		NextTask();
	}

	/// <summary>
	/// Both paths are made absolute so ".." segments collapse, then the file must start with the
	/// root plus a separator. With root /d/assets/, "../x" resolves to /d/x and fails, and the
	/// trailing separator keeps /d/assets2 from matching. Any exception from a bad path returns
	/// false.
	/// </summary>
	private static bool IsInsideAssetFolder(string iFileSubPath)
	{
		try
		{
			string _base = Path.GetFullPath(TordaRixUpdatesConfig.MergeLocalFilePath(string.Empty));
			if (!_base.EndsWith(Path.DirectorySeparatorChar.ToString()))
				_base += Path.DirectorySeparatorChar;
			string _full = Path.GetFullPath(TordaRixUpdatesConfig.MergeLocalFilePath(iFileSubPath));
			return _full.StartsWith(_base, StringComparison.Ordinal);
		}
		catch (Exception)
		{
			return false;
		}
	}
}
