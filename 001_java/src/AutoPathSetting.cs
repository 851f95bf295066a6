/*
 * Builds a five-point path display from child TeldatiaLayerBase planes. On Start, each point and
 * path object named in pointName and pathName is found and hidden along with its children, and
 * each point gets a random side, 0 or 1. PathDefaultSetting then shows every point with its
 * "pointBlack" child, moves side-0 points down 19 units, and turns on the connecting line that
 * matches the sides of each pair of neighbours. PathPointArrival and PathPointFinish later switch
 * on a point's "pointLight" or "pointPass" child by index.
 */
using UnityEngine;

public class AutoPathSetting : ButtonCustomLogic 
{
	/// <summary>
	/// One entry per point, each 0 or 1, used both for the point's height and for choosing the line
	/// to its neighbours.
	/// </summary>
	private int[] pointSetting;
	private const string _pointName = "pointBlack";
	private const string _lightName = "pointLight";
	private const string _finishName = "pointPass";

	public string[] pointName = new string[5];
	public string[] pathName = new string[4];

	private GameObject[] pointObject = new GameObject[5];
	private GameObject[] pathObject =  new GameObject[4];


	public override void CustomLogic (params object[] iArgs)
	{
	}

	public void Start()
	{
		PathDefaultInit();
	}

	public void PathPointArrival(int  Count)
	{
		SetPointObjectActive( Count, _lightName );
	}

	public void PathPointFinish(int Count)
	{
		SetPointObjectActive( Count , _finishName );
	}

	public void PathDefaultInit()
	{
		// The int overload of Random.Range excludes its maximum, so each value is 0 or 1, and
		// CeilToInt leaves it unchanged.
		pointSetting = new int[]{Mathf.CeilToInt( Random.Range(0 , 2)),
								 Mathf.CeilToInt( Random.Range(0 , 2)),
			   					 Mathf.CeilToInt( Random.Range(0 , 2)),
								 Mathf.CeilToInt( Random.Range(0 , 2)),
								 Mathf.CeilToInt( Random.Range(0 , 2))
		};

		var _plane = transform.GetComponentsInChildren<TeldatiaLayerBase>(true);
		Debug.Log(_plane.Length);
		// Matching is by exact object name, and a name with no matching plane leaves its slot in
		// pointObject null.
		for( int i = 0 ; i < pointName.Length ; i++)
		{
			for( int j = 0 ; j < _plane.Length ; j++ )
			{
				if( _plane[j].transform.name == pointName[i] )
				{
					pointObject[i] = _plane[j].gameObject;
					for( int k = 0 ; k < pointObject[i].transform.childCount ; k++ )
					{
						pointObject[i].transform.GetChild(k).gameObject.SetActive(false);
					}
					pointObject[i].SetActive(false);
					break;
				}
			}
		}
		//设定待机的节点
		for( int i = 0 ; i < pathName.Length; i++)
		{
			for( int j = 0 ; j < _plane.Length ; j++)
			{
				if( _plane[j].transform.name == pathName[i])
				{
					pathObject[i] = _plane[j].gameObject;
					for( int k = 0 ; k < pathObject[i].transform.childCount ; k++)
					{
						pathObject[i].transform.GetChild(k).gameObject.SetActive(false);
					}
					pathObject[i].SetActive(false);
					break;
				}
			}
		}
		PathDefaultSetting();
	}

	public void PathDefaultSetting()
	{
		for( int i = 0 ; i < pointObject.Length; i++)
		{
			// Only inactive points are set up, and this loop activates them, so calling the method
			// again changes nothing that is already shown.
			if( !pointObject[i].active)	//不是输出的状态
			{
				if( pointSetting[i] == 0)	//是左側
				{
					pointObject[i].transform.position = new Vector3( pointObject[i].transform.position.x ,
					                                                pointObject[i].transform.position.y - 19.0f,
					                                                pointObject[i].transform.position.z );
				}
				pointObject[i].SetActive(true);
				for( int k = 0 ; k < pointObject[i].transform.GetChildCount() ; k++ )
				{
					if( pointObject[i].transform.GetChild(k).transform.name == _pointName )
					{
						pointObject[i].transform.GetChild(k).gameObject.SetActive(true);
						break;
					}
				}
				// Path i-1 joins point i-1 to point i: for example, sides 1 then 0 show
				// "lineLeftUp", and sides 0 then 0 show "lineDown".
				if( i != 0 && !pathObject[i - 1].active )
				{
					pathObject[i - 1].SetActive(true);

					if( pointSetting[ i - 1 ] == 0 && pointSetting[ i ] == 0)			//左下
					{
						CheckPathObject( pathObject[ i - 1 ] ,"lineDown");
					}else if( pointSetting[ i - 1 ] == 1 && pointSetting[ i ] == 0)		//右下
					{
						CheckPathObject( pathObject[ i - 1 ] ,"lineLeftUp");
					}
					else if( pointSetting[ i - 1 ] == 0 && pointSetting[ i ] == 1)	//左上
					{
						CheckPathObject( pathObject[ i - 1 ] ,"lineRightUp");
					}
					else if( pointSetting[ i - 1 ] == 1 && pointSetting[ i ] == 1)	//右上
					{
						CheckPathObject( pathObject[ i - 1 ] ,"lineTop");
					}

				}
			}
		}
	}

	/// <summary>
	/// Only the first child with the given name is switched on; children that are already active
	/// stay active.
	/// </summary>
	public void SetPointObjectActive(int Count , string _str)
	{
		for( int k = 0 ; k < pointObject[Count].transform.GetChildCount() ; k++ )
		{
			if( pointObject[Count].transform.GetChild(k).transform.name == _str )
			{
				pointObject[Count].transform.GetChild(k).gameObject.SetActive(true);
				break;
			}
		}
	}

	public void CheckPathObject(GameObject tempPath, string tempStr)
	{
		for( int i = 0 ; i < tempPath.transform.GetChildCount() ; i++)
		{
			if( tempPath.transform.GetChild(i).name == tempStr )
			{
				tempPath.transform.GetChild(i).gameObject.SetActive(true);
				break;
			}
		}
	}
}
