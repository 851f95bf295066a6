/*
 * Tracks download progress for one update run and for the whole node. Bytes of the file in flight
 * come from the attached HTTP helper's progress fraction, added to the bytes of finished files.
 * The Node figures add back what was already present before this run.
 */
using UnityEngine;
using System;

public class ProgressData
{
	#region Fields

	private string fileName = string.Empty;
	private uint fileSize = 0;
	private TeldatiaHttpHelper fileHttpHelper = null;
	private uint nodeTotalSize = 0;
	private int nodeTotalCount = 0;
	private uint presentTotalSize = 0;
	private uint presentCurrentSize = 0;
	private int presentTotalCount = 0;
	private int presentCurrentCount = 0;
	private float time = 0;

	#endregion

	#region ProSetter

	public ProgressData()
	{
		
	}

	public string FileName
	{
		get
		{
			return fileName;
		}
		set
		{
			fileName = (null != value) ? value : string.Empty;
		}
	}

	public uint FileSize
	{
		get
		{
			return fileSize;
		}
		set
		{
			fileSize = (0 <= value) ? value : 0;
		}
	}

	public uint FileCurrentSize
	{
		get
		{
			if (null == fileHttpHelper)
				return 0;

			// Helper progress is a fraction, so a 2000-byte file at 0.25 reports 500. With no
			// helper attached it reports 0.
			return (uint)(fileSize * fileHttpHelper.progress);
		}
	}

	public float FileProgress
	{
		get
		{
			if (null == fileHttpHelper)
				return 0;

			return fileHttpHelper.progress;
		}
	}

	public TeldatiaHttpHelper FileHttpHelper
	{
		get
		{
			return fileHttpHelper;
		}
		set
		{
			fileHttpHelper = (null != value) ? value : null;
		}
	}

	public uint TotalSize
	{
		get
		{
			return presentTotalSize;
		}
		set
		{
			presentTotalSize = (0 <= value) ? value : 0;
		}
	}

	public uint DestSize
	{
		get
		{
			return presentCurrentSize;
		}
		set
		{
			presentCurrentSize = (0 <= value) ? value : 0;
		}
	}

	public uint CurrentSize
	{
		get
		{
			// Bytes of completed files (DestSize) plus the partial bytes of the current file.
			return presentCurrentSize + FileCurrentSize;
		}
	}

	public int TotalCount
	{
		get
		{
			return presentTotalCount;
		}
		set
		{
			presentTotalCount = (0 <= value) ? value : 0;
		}
	}

	public int CurrentCount
	{
		get
		{
			return presentCurrentCount;
		}
		set
		{
			presentCurrentCount = (0 <= value) ? value : 0;
		}
	}

	public float Progress
	{
		get
		{
			if (0 == presentTotalSize)
				return 0;

			return (float)CurrentSize / (float)presentTotalSize;
		}
	}

	public float Speed
	{
		get
		{
			// The setter stores a start time in Unity seconds, not a speed. If set at 10 s, then
			// at 14 s with 4000 bytes done this gives 1000 bytes per second, with fractions
			// dropped by the int cast. It gives 0 before a start time is set or when no time has
			// passed.
			if (0 != time && Time.time != time)
				return (int)(CurrentSize / (Time.time - time));

			return 0;
		}
		set
		{
			time = (0 <= value) ? value : 0;
		}
	}

	public uint NodeTotalSize
	{
		get
		{
			return nodeTotalSize;
		}
		set
		{
			nodeTotalSize = (0 <= value) ? value : 0;
		}
	}

	public uint NodeCurrentSize
	{
		get
		{
			// The node total minus this run's total is what was already on disk. For example,
			// 10000 - 4000 + 1000 = 7000 bytes.
			return NodeTotalSize - TotalSize + CurrentSize;
		}
	}

	public int NodeTotalCount
	{
		get
		{
			return nodeTotalCount;
		}
		set
		{
			nodeTotalCount = (0 <= value) ? value : 0;
		}
	}

	public int NodeCurrentCount
	{
		get
		{
			// Same derivation as NodeCurrentSize, applied to file counts.
			return NodeTotalCount - TotalCount + CurrentCount;
		}
	}

	public float NodeProgress
	{
		get
		{
			if (0 == NodeTotalSize)
				return 0;

			// Overall node progress from 0 to 1. It gives 0 when the node size is unknown (0),
			// which avoids division by zero.
			return (float)NodeCurrentSize / (float)NodeTotalSize;
		}
	}

	#endregion
}
