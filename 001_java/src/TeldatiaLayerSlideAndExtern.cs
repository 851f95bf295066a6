/*
 * Lays out copies of a template object in a paged grid under a generated holder child named
 * "movingTarget", and scrolls that holder along one axis inside a computed range. Awake calls
 * DefaultSetting, which creates the holder and calls ExternObject. ExternObject fills
 * externObjects, and ExternObjectDirectCheck then derives direction signs and counts.
 * ExternObjectPositionSetting places each page through SetRowAndColPosition, and SetToucgRange
 * registers the touch rectangle and calls SetSlideRange to compute slideRangeMin and
 * slideRangeMax. CallMoving sets movingTargetPos and starts the Moving coroutine, which lerps the
 * shared basePos offset; Update copies basePos onto the holder, and CheckAllChildPosition hides
 * items outside the visible rectangle.
 */
using System.Collections;
using UnityEngine;

/*
 * 滑動物件(或可捲動的物件)，並且呼叫擴展物件,
 * 接口說明如下：
 * 
 * basicSize Vector2 依照目標物件計算
 * Row_and_Clumn Vector2  Row:Clumn  長寬數量
 * basePos Vector2  基礎位置
 * targetObject GameObject 目標擴展的物件
 * extenDirect1 LayerLayout 擴展方向 1
 * extenDirect2 LayerLayout 擴展方向 2
 *  
 */ 
public class TeldatiaLayerSlideAndExtern : TeldatiaLayerExtenBase {
	//接收物件方法名稱
	private const string reciveMethod = "GetSlidePage";
	//第幾頁
	public int extrenPage = 1;
	//錨點
	public TeldatiaAnchor extenObjectAnchor;
	//目標物件
	[SerializeField] private GameObject _targetObject;
	/// <summary>
	/// Number of template copies kept at the front of externObjects; page counts and grid indices
	/// are computed from it.
	/// </summary>
	public int exampleExternObjectCount;
	
	//延展方向
	public LayerLayout extenDirect1 = LayerLayout.Right;
	/// <summary>
	/// Only used to add an X or Y sign in ExternObjectDirectCheck; extenDirect1 alone decides
	/// whether pages and rows advance along X or along Y.
	/// </summary>
	public LayerLayout extenDirect2 = LayerLayout.Down;
	
	//寬的數量
	[SerializeField]
	private int rowCount = 1;
	//高度的數量
	[SerializeField]
	private int columnCount = 1;
	
	/// <summary>
	/// Number of leading externObjects entries that are copies from the previous ExternObject call:
	/// lower indices are reused, higher ones are instantiated, and the surplus is destroyed.
	/// </summary>
	public int defaultObjectCount;	
	/// <summary>
	/// World-space origin of page 0, taken from TeldatiaViewTool or from the transform position.
	/// </summary>
	private Vector2 baseVector;
	//移動的位置
	private Vector3 movingTargetPos = Vector3.zero;
	//物件本身
	public GameObject[] externObjects;
	
	//是否要遮蔽超出可視範圍的物件
	public bool isMaskOutSideObject = true;
	
	//x軸方向
	private int x_direct = 0;
	//y軸方向
	private int y_direct = 0;
	
	//X,Y軸數量
	private int direct1_Count = 0;
	/// <summary>
	/// direct1_Count is the number of items along extenDirect1 in one row; direct2_Count is the
	/// number of rows per page.
	/// </summary>
	private int direct2_Count = 0;
	/// <summary>
	/// rowCount and columnCount, except that a zero is replaced by exampleExternObjectCount.
	/// </summary>
	private int _tempRow = 0;
	private int _tempCol = 0;
	
	//移動類型
	public MovingType movingType = MovingType.Horizontal;
	//移動速度
	public float movingSpeed = 0.5f;
	//移動的對象
	private GameObject movingTargetObject;
	//是否打斷移動(for Force)
	private bool breakMoving = false;
	
	//物件是否可以被移動
	public bool isSlide = false;
	//物件是否為頁數式移動
	public bool isFixedSlide = false;
	//移動的距離
	private float movingDistaince;
	//預設位置
	private Vector3 defaultPos;
	//允許移動的範圍百分比
	public float slideRangeMin = 0;
	/// <summary>
	/// Bounds for basePos along the scroll axis; when both are zero the content fits the view and
	/// cannot scroll.
	/// </summary>
	public float slideRangeMax = 0;
	//滑動狀態
	private bool slideStatus = false;
	//位移範圍描述
	public TouchRange touchRange = new TouchRange();
	//Base Vector 2
	private Vector2 tempBasePos = Vector2.zero;
	//滑動物件起始及結束位置
	public Vector2 startPos = Vector2.zero;
	/// <summary>
	/// Outer edges of all items along the scroll axis, built by SetSlideRange.
	/// </summary>
	public Vector2 endPos = Vector2.zero;
	/// <summary>
	/// Visible edges: displayPosW holds (left, right) and displayPosH holds (bottom, top), each
	/// baseSize wide around the transform.
	/// </summary>
	public Vector2 displayPosW = Vector2.zero;
	public Vector2 displayPosH = Vector2.zero;
    //滚动信息接受者
    public GameObject reciveMessageObject;

    /// <summary>
    /// Invoked with true when a layout pass finishes; OnDisable clears it.
    /// </summary>
    public StatusHandler isCompleteObject;

	//Properties
	public Vector2 Row_and_Clumn {
		// x maps to rowCount and y to columnCount; the setter truncates, so (2.7, 3) stores
		// rowCount 2.
		get { return new Vector2(((int)rowCount), ((int)columnCount)); }
		set { rowCount = ((int)value.x); columnCount = ((int)value.y); }
	}
	
	public GameObject targetObject {
		get { return _targetObject; }
		set { _targetObject = value; }
	}
	
	/// <summary>
	/// Scroll offset added to the transform position to place the holder and every item; the Moving
	/// coroutine writes it.
	/// </summary>
	public Vector2 basePos {
		get { return tempBasePos; }
		set { tempBasePos = value; }
	}

	// Use this for initialization
	void Awake () {
		// Builds the holder and the layout before the first Update runs.
		DefaultSetting();
	}
	
	// Update is called once per frame
	void Update () {
		//當是執行遊戲模式下
		if(Application.isPlaying && isSlide) {
			
			//移動任意方向
			if(movingTargetObject != null) {
				
				//如果目標物件位置和移動物件位置不相符
				if(movingTargetObject.transform.position != new Vector3(this.transform.position.x+basePos.x,
				                                                        this.transform.position.y+basePos.y,
				                                                        this.transform.position.z)) {
					// The items are children of the holder, so moving the holder to transform plus
					// basePos scrolls them all; visibility is then rechecked.
					movingTargetObject.transform.position = new Vector3(this.transform.position.x+basePos.x,
					                                                    this.transform.position.y+basePos.y,
					                                                    this.transform.position.z);
					CheckAllChildPosition();
				}
				
				//水平換動,留下中間的兩個PLANE及當兩邊距離相等時，不做換動
				if(movingType == MovingType.Horizontal) {
					// When the content is wider than the view, an offset outside [slideRangeMin,
					// slideRangeMax] is animated back: below the minimum through MovingToStart,
					// above the maximum through MovingToEnd. When the range is zero, MovingToStart
					// moves the offset by -|basePos.x|.
					if(Mathf.Abs(displayPosW.x - displayPosW.y) < Mathf.Abs(startPos.x-endPos.x)) {
						
						if(basePos.x < slideRangeMin) {
							MovingToStart(false);
						}
						if(basePos.x > slideRangeMax) {
							MovingToEnd(false);
						}
					} else if((Mathf.Abs(slideRangeMax - slideRangeMin) == 0)) {
						MovingToStart(false);
					}
					
				} else {
					// The same bound check on the Y axis, using displayPosH and basePos.y.
					if(Mathf.Abs(displayPosH.x - displayPosH.y) < Mathf.Abs(startPos.y-endPos.y)) {
						if(basePos.y < slideRangeMin) {
							MovingToStart(false);
						}
						if(basePos.y > slideRangeMax) {
							MovingToEnd(false);
						}
					} else if((Mathf.Abs(slideRangeMax - slideRangeMin) == 0)) {
						MovingToStart(false);
					}
				}
			}
			
			// defaultPos is set by SetToucgRange, so moving this object rebuilds the touch
			// rectangle and the slide range.
			if(defaultPos != this.transform.position) {
				SetToucgRange();
			}
		}
	}

    /// <summary>
    /// Drops every completion listener, so subscribers must add themselves again after the object
    /// is re-enabled.
    /// </summary>
    public void OnDisable() {
        if (isCompleteObject != null) {
            isCompleteObject = null;
        }
    }
	
	/// <summary>
	/// Runs only in play mode. The holder is created once, at this position and parented here;
	/// ExternObject recognises it by the name "movingTarget" and skips it.
	/// </summary>
	public void DefaultSetting() {
		if(Application.isPlaying) {
			if(movingTargetObject == null) {
				movingTargetObject = new GameObject();
				movingTargetObject.transform.position = this.transform.position;
				movingTargetObject.transform.parent = this.transform;
				movingTargetObject.name = "movingTarget";
			}
		
			ExternObject();
			SetToucgRange();
		}
	}
    /// <summary>
    /// Adds a subscriber to the completion event.
    /// </summary>
    public void AddCompleteListener(StatusHandler tempEvent) {
        isCompleteObject += tempEvent;

    }
    /// <summary>
    /// Removes a subscriber from the completion event.
    /// </summary>
    public void RemoveCompleteListener(StatusHandler tempEvent) {
        isCompleteObject -= tempEvent;
    }
    /// <summary>
    /// Raises the completion event only when at least one listener is attached.
    /// </summary>
    public void CompleteExternObject(bool tempStatus) {
        if (isCompleteObject != null) {
            isCompleteObject(tempStatus);
        }
    }

    //資料檢查
    public void SetExternObjectPosition() {
        //如果目標物件為空
        if (externObjects == null || externObjects.Length == 0) {
            // Rebuilds when there is no array or its length differs from exampleExternObjectCount;
            // otherwise it only signals completion.
            ExternObject();
        }
        else {
            if (externObjects.Length != exampleExternObjectCount) {
                ExternObject();
            }
            else {
                CompleteExternObject(true);
            }
        }

    }

	//將物件外擴
	public void ExternObject() {
		// The new array puts exampleExternObjectCount template copies first and then the other
		// current children.
		GameObject[] tempObjects = null;
		
		//紀錄物件
		ArrayList recordChild = new ArrayList();
		// Only direct children are gathered. Earlier copies already sit under the holder, which is
		// excluded by name, so they are not gathered twice.
		for(int i=0; i<gameObject.transform.childCount; i++){
			if(gameObject.transform.GetChild(i).transform.name!="movingTarget")
				recordChild.Add(gameObject.transform.GetChild(i).gameObject);
		}
		
		//由於patentObject不包含movingTarget，故抓物件和抓child錯開
		tempObjects = new GameObject[exampleExternObjectCount+recordChild.Count];
		
		//複製物件
		for(int i=0; i<exampleExternObjectCount; i++) {
			//新增時
			if(i>=defaultObjectCount) {
				// New slots get a fresh template instance at this position; without a template the
				// slot stays null and the rest of the loop skips it.
				if(targetObject != null) {
					tempObjects[i] = Instantiate(targetObject, this.transform.position, Quaternion.identity) as GameObject;
				}else{
					tempObjects[i] = null;
				}
				
				
			} else {    //修改
				// Reuses a copy from the previous array, so externObjects must hold at least
				// defaultObjectCount entries here.
				tempObjects[i] = externObjects[i];
			}
			
			if(tempObjects[i] == null) {
				continue;
			}
			
			//加入movingTarget
			if(movingTargetObject != null){
				//(2012.12.7 fix)
				movingTargetObject.transform.position = this.transform.position;	
				// The holder is reset to this position before reparenting, so every copy is placed
				// relative to the same origin; copies then take the template's scale.
				tempObjects[i].transform.parent = movingTargetObject.transform;
				if(targetObject != null) {
					tempObjects[i].transform.localScale = targetObject.transform.localScale;
				}
			}
		    
			
			//更換監聽物件
			if(tempObjects[i].GetComponent<TeldatiaExtenGameItemBase>()){
				// Each copy's TeldatiaExtenGameItemBase gets num set to its array index; the
				// component is added when it is missing.
				tempObjects[i].GetComponent<TeldatiaExtenGameItemBase>().num = i;
			}else{
				tempObjects[i].AddComponent<TeldatiaExtenGameItemBase>().num = i;
			}
		}
		
		//加入redord
		for(int i=0;i<recordChild.Count;i++){
			// Adopted children go after the copies and are moved under the holder, which needs
			// DefaultSetting to have created it.
			tempObjects[i+exampleExternObjectCount] = (GameObject)recordChild[i];
			tempObjects[i+exampleExternObjectCount].transform.parent = movingTargetObject.transform;
		}
		
		//刪除過多物件
		if(defaultObjectCount > exampleExternObjectCount) {
			// Removes old copies when the count shrank: going from 5 to 3 destroys old entries 3
			// and 4. Destroy takes effect at the end of the frame.
			for(int i=0; i < (int)(defaultObjectCount - exampleExternObjectCount); i++) {
				Destroy(externObjects[exampleExternObjectCount + i]);
			}
		}
	
		// Records the new copy count so the next rebuild reuses these entries.
		defaultObjectCount = exampleExternObjectCount;
		externObjects = tempObjects;
		
		//定位物件分配
		ExternObjectDirectCheck();
	}
	
	//開始時將物件砍光
	public void DestroyExternObject() {
		// Destroys every entry and the holder immediately and resets the counters; DefaultSetting
		// must run again before the next ExternObject.
		int count = externObjects.Length;
		for(int i=0; i<count; i++) {
			DestroyImmediate(externObjects[i]);
		}
		
		if(movingTargetObject != null) {
			DestroyImmediate(movingTargetObject);
		}
		
		movingTargetObject = null;
		externObjects = null;
		defaultObjectCount = 0;
	}
	
	//方向檢查
	private void ExternObjectDirectCheck() {
		// Signs start at zero, and Up is checked after Down and Left after Right, so the later
		// check wins; Right plus Down gives x_direct 1 and y_direct -1.
		x_direct = 0;
		y_direct = 0;
		
		//YDirection
		if(extenDirect1 == LayerLayout.Down || extenDirect2 == LayerLayout.Down) {
			y_direct = -1;
		}
		
		if(extenDirect1 == LayerLayout.Up || extenDirect2 == LayerLayout.Up) {
			y_direct = 1;
		}
		
		//xDirection
		if(extenDirect1 == LayerLayout.Right || extenDirect2 == LayerLayout.Right) {
			x_direct = 1;
		}
		
		if(extenDirect1 == LayerLayout.Left || extenDirect2 == LayerLayout.Left) {
			x_direct = -1;
		}
		
		direct1_Count = 0;
		direct2_Count = 0;
		
		// A zero row or column count puts every item on one line and counts each item as a page:
		// rowCount 0 with 6 items gives _tempRow 6 and extrenPage 6. Otherwise 10 items in 2x3
		// give ceil(10/6) = 2 pages.
		if(rowCount == 0) {
			_tempRow = exampleExternObjectCount;
			_tempCol = columnCount;
			extrenPage = exampleExternObjectCount;
		} else if(columnCount == 0) {
			_tempRow = rowCount;
			_tempCol = exampleExternObjectCount;
			extrenPage = exampleExternObjectCount;
		} else {
			_tempRow = rowCount;
			_tempCol = columnCount;
			extrenPage = (int)Mathf.CeilToInt((float)exampleExternObjectCount/(float)(_tempRow * _tempCol));
		}
		
		// A horizontal first direction takes the row count along it; otherwise the column count is
		// taken along it.
		if(extenDirect1 == LayerLayout.Right || extenDirect1 == LayerLayout.Left) {
			direct1_Count = _tempRow;
			direct2_Count = _tempCol;
		} else {
			direct1_Count = _tempCol;
			direct2_Count = _tempRow;
		}
		
		ExternObjectPositionSetting();
	}
	
	//依照方向決定物件定位
	public bool ExternObjectPositionSetting() {
		//初始化陣列, 建構Mesh
		if(externObjects.Length > 0) {
			
			// With a template and a nonzero count, the template's anchor is set and
			// TeldatiaViewTool derives the origin from position, baseSize and template; otherwise
			// the transform position is used.
			if(targetObject != null && exampleExternObjectCount != 0) {
				TeldatiaSortBase temp = targetObject.GetComponent<TeldatiaBasePlane>() as TeldatiaSortBase;
				
				if(temp != null) {
					temp.Sort_Anchor = extenObjectAnchor;
				}
				
				TeldatiaViewTool.Instance.ReSetLayers();
				
				baseVector = TeldatiaViewTool.Instance.SetLayerPos(this.transform.position, (Vector3)baseSize, (TeldatiaSortBase)temp);
				
			} else {
				baseVector = (Vector2)this.transform.position;
			}
			
			
			// Each page is shifted by one baseSize along extenDirect1; with Right and baseSize.x
			// 4, page 2 starts at baseVector.x + 8. With any other direction the page origin stays
			// at zero.
			for(int i=0; i<extrenPage; i++) {
				Vector2 tempBaseVector = Vector2.zero;
				if(extenDirect1 == LayerLayout.Right){
					tempBaseVector = new Vector2(baseVector.x + (i * (baseSize.x)), baseVector.y);
				}else if(extenDirect1 == LayerLayout.Left){
					tempBaseVector = new Vector2(baseVector.x - (i * (baseSize.x)), baseVector.y);
				}else if(extenDirect1 == LayerLayout.Down){
					tempBaseVector = new Vector2(baseVector.x, baseVector.y - (i * (baseSize.y)));
				}else if(extenDirect1 == LayerLayout.Up){
					tempBaseVector = new Vector2(baseVector.x, baseVector.y + (i * (baseSize.y)));
				}
				
				SetRowAndColPosition(i, tempBaseVector);
			}
			
			if(isSlide) {
				SetToucgRange();
			}
			// Fires completion and returns true; with an empty array it returns false without
			// firing.
			CompleteExternObject(true);
			return true;
		}
		return false;
	}
	
	//設定行列位置
	public void SetRowAndColPosition(int nowExtrenPage, Vector2 tempBaseVector) {
		// Row spacing uses the template's TeldatiaBasePlane mesh size, so a template is required.
		if(targetObject == null) {
			return;
		}

        TeldatiaBasePlane targetBasePlane = targetObject.GetComponent<TeldatiaBasePlane>();
		Vector3 basePos = Vector3.zero;
		
		float oneDirectDistance = 0;
		float twoDirectDistance = 0;
		
		//執行換行
		for(int j=0; j<direct2_Count; j++) {
			
			// Across rows the spacing is j times the template size, signed by direction; along a
			// row each item advances by its own mesh size.
			if(extenDirect1 == LayerLayout.Right || extenDirect1 == LayerLayout.Left) {
				//執行換一個XAxis
				oneDirectDistance = 0;
				//執行Y軸往上抬
				twoDirectDistance = j * y_direct * targetBasePlane.meshHeight;
			} else {
				//執行換一個XAxis
				oneDirectDistance = j * x_direct * targetBasePlane.meshWidth;
				//執行Y軸往上抬
				twoDirectDistance = 0;
			}
			
			//X軸排序
			for(int i=0; i<direct1_Count; i++) {
				//int count = nowExtrenPage*(row * col) + j(前幾行)*row + i(前幾列)
				int count = (nowExtrenPage * (direct1_Count * direct2_Count)) + ((j * direct1_Count) + i);
				
				// Index = page × items per page + row × row length + column; page 1 of a 3x2
				// layout with j = 1 and i = 2 gives 6 + 3 + 2 = 11. Adopted children are indexed
				// after the copies.
				if(count >= externObjects.Length) {
					break;
				}
				
				//定位工作
				if(externObjects[count] != null) {

                    // The half-size difference keeps wider items flush with the template cell.
                    // With template width 1, item width 3 and x_direct 1, the centre shifts by +1,
                    // so both left edges match.
                    TeldatiaBasePlane nowBasePlane = externObjects[count].GetComponent<TeldatiaBasePlane>();

					if(extenDirect1 == LayerLayout.Right || extenDirect1 == LayerLayout.Left) {
						//X軸向左或向右排序, 但是Y軸要結合物件高度算(目標物件預設為1*1)(2012/2/15還加了物件大小偏差量)
						basePos = new Vector3(tempBaseVector.x + oneDirectDistance + (x_direct * ((nowBasePlane.meshWidth/2)-(targetBasePlane.meshWidth/2))),
						                      tempBaseVector.y + twoDirectDistance,
						                      movingTargetObject.transform.position.z);
						
						//最後Add SIZE
						oneDirectDistance += (x_direct * nowBasePlane.meshWidth);
					} else {
						//X軸向左或向右排序, 但是Y軸要結合物件高度算(目標物件預設為1*1)
						basePos = new Vector3(tempBaseVector.x + oneDirectDistance,
						                      tempBaseVector.y + twoDirectDistance + (y_direct * ((nowBasePlane.meshHeight/2)-(targetBasePlane.meshHeight/2))),
						                      movingTargetObject.transform.position.z);
						
						//最後Add SIZE
						twoDirectDistance += (y_direct * nowBasePlane.meshHeight);
					}
					
					// Adds the scroll offset; the local basePos hides the property, hence
					// this.basePos.
					externObjects[count].transform.position = new Vector3(basePos.x+this.basePos.x, basePos.y+this.basePos.y, basePos.z);
				}
			}
		}
		
	}
	
	/// <summary>
	/// The visible rectangle is baseSize centred on the transform, stored as (xmin, xmax, ymin,
	/// ymax), with the transform's z as priority. It is registered with TeldatiaGUIManager only
	/// when isSlide is set, and is removed and added again on each call.
	/// </summary>
	public void SetToucgRange() {
		defaultPos = this.transform.position;
		
		displayPosW = new Vector2(transform.position.x-(baseSize.x/2), transform.position.x+(baseSize.x/2));
		displayPosH = new Vector2(transform.position.y-(baseSize.y/2), transform.position.y+(baseSize.y/2));
		
		//起始位置
		touchRange = new TouchRange();
		touchRange.targetSlide = this;
		touchRange.targetRotation = null;
		touchRange.movingType = this.movingType;
		touchRange.priority = this.transform.position.z;
		touchRange.touchRange = new Vector4((transform.position.x-(baseSize.x/2)),
		                                    (transform.position.x+(baseSize.x/2)),
		                                    (transform.position.y-(baseSize.y/2)),
		                                    (transform.position.y+(baseSize.y/2)));
		touchRange.myGameObject = this.gameObject;
		
		
		if(isSlide == false) {
			return;
		}
		
		//放入TouchRange
		TeldatiaGUIManager.Instance.RemoveTouchRange(touchRange);
		TeldatiaGUIManager.Instance.AddTouchRange(touchRange);
		
		//設定物件是否要被捲動到畫面中間等,設定期內捲動的空間
		if(externObjects != null && externObjects.Length > 0) {
			// Ranges are recomputed only when there are items.
			SetSlideRange(externObjects);
		}
	}
	
	//combine bigMovingRage By Slide Object
	public void SetSlideRange(GameObject[] externObjects) {
		// A first pass collects each item's TeldatiaBasePlane; a second pass grows the extents. An
		// item without one ends the method early, which skips the range update and the visibility
		// check.
		startPos = Vector2.zero;
		endPos = Vector2.zero;
		Vector2 tempBaseVector = Vector2.zero;
		
		TeldatiaBasePlane[] inputBasePlanes = new TeldatiaBasePlane[externObjects.Length];
		//取得組件
		for(int i=0; i<externObjects.Length; i++) {
			if(externObjects[i] != null && externObjects[i].GetComponent<TeldatiaBasePlane>()) {
				inputBasePlanes[i] = externObjects[i].GetComponent<TeldatiaBasePlane>();
			}
		}

		for(int i=0; i<inputBasePlanes.Length; i++) {
			
			
			//最後一個BasePlane
			TeldatiaBasePlane lastBasePlane = null;
			
			// If any item has no TeldatiaBasePlane, the whole range calculation stops, and startPos
			// and endPos stay at zero.
			if(inputBasePlanes[i] != null) {
				if(inputBasePlanes[i].GetComponent<TeldatiaBasePlane>()) {
					lastBasePlane = inputBasePlanes[i].GetComponent<TeldatiaBasePlane>();
				}else{
					return;
				}
			}else{
				return;
			}
			
			// Holds the current item's size; after the loop it is the last item's size, which the
			// anchor formulas below use.
			tempBaseVector = new Vector2(lastBasePlane.meshWidth, lastBasePlane.meshHeight);
			
			if(movingType == MovingType.Horizontal) {
				// The first item seeds both ends; with x_direct of 1 or -1, startPos.x is its left
				// edge and endPos.x its right edge. An item at x 2 with width 1 gives 1.5 and 2.5.
				if(i == 0) {
					if(x_direct>0) {
						//向右
						startPos = new Vector2((inputBasePlanes[i].transform.position.x - ((x_direct*tempBaseVector.x)/2)),
						                       (inputBasePlanes[i].transform.position.y));
						endPos = new Vector2((inputBasePlanes[i].transform.position.x + ((x_direct*tempBaseVector.x)/2)),
						                     (inputBasePlanes[i].transform.position.y));
					} else {
						//向左
						startPos = new Vector2((inputBasePlanes[i].transform.position.x + ((x_direct*tempBaseVector.x)/2)),
						                       (inputBasePlanes[i].transform.position.y));
						endPos = new Vector2((inputBasePlanes[i].transform.position.x - ((x_direct*tempBaseVector.x)/2)),
						                     (inputBasePlanes[i].transform.position.y));
					}
					
				} else {
					// Later items widen startPos to the smallest left edge and endPos to the
					// largest right edge; both branches do the same.
					if(x_direct>0) {
						//向右
						if(inputBasePlanes[i].transform.position.x - tempBaseVector.x/2 < startPos.x) {
							startPos = new Vector2(inputBasePlanes[i].transform.position.x - tempBaseVector.x/2, startPos.y);
						}
						
						if(inputBasePlanes[i].transform.position.x + tempBaseVector.x/2 > endPos.x) {
							endPos = new Vector2(inputBasePlanes[i].transform.position.x + tempBaseVector.x/2, startPos.y);
						}
					} else {
						//向左
						if(inputBasePlanes[i].transform.position.x - tempBaseVector.x/2 < startPos.x) {
							startPos = new Vector2(inputBasePlanes[i].transform.position.x - tempBaseVector.x/2, startPos.y);
						}
						
						if(inputBasePlanes[i].transform.position.x + tempBaseVector.x/2 > endPos.x) {
							endPos = new Vector2(inputBasePlanes[i].transform.position.x + tempBaseVector.x/2, startPos.y);
						}
					}
				}
			} else {
				// Vertically, with y_direct of -1 or 1, startPos.y is the item's top edge and
				// endPos.y its bottom edge; later items raise the top to the highest edge and
				// lower the bottom to the lowest.
				if(i == 0) {
					if(y_direct<0) {
						//下
						startPos = new Vector2(inputBasePlanes[i].transform.position.x,
						                       inputBasePlanes[i].transform.position.y - ((y_direct*tempBaseVector.y)/2));
						endPos = new Vector2(inputBasePlanes[i].transform.position.x,
						                     inputBasePlanes[i].transform.position.y + ((y_direct*tempBaseVector.y)/2));
						
					} else {
						//上
						startPos = new Vector2(inputBasePlanes[i].transform.position.x,
						                       inputBasePlanes[i].transform.position.y + ((y_direct*tempBaseVector.y)/2));
						endPos = new Vector2(inputBasePlanes[i].transform.position.x,
						                     inputBasePlanes[i].transform.position.y - ((y_direct*tempBaseVector.y)/2));
						
					}
					
				} else {
					if(y_direct<0) {
						//下
						if(inputBasePlanes[i].transform.position.y - ((y_direct*tempBaseVector.y)/2) > startPos.y) {
							startPos = new Vector2(startPos.x,
							                       inputBasePlanes[i].transform.position.y - ((y_direct*tempBaseVector.y)/2));
						}
						
						if(inputBasePlanes[i].transform.position.y + ((y_direct*tempBaseVector.y)/2) < endPos.y) {
							endPos = new Vector2(startPos.x,
							                     inputBasePlanes[i].transform.position.y + ((y_direct*tempBaseVector.y)/2));
						}
					} else {
						//上
						if(inputBasePlanes[i].transform.position.y + ((y_direct*tempBaseVector.y)/2) > startPos.y) {
							startPos = new Vector2(startPos.x,
							                       inputBasePlanes[i].transform.position.y + ((y_direct*tempBaseVector.y)/2));
						}
						
						if(inputBasePlanes[i].transform.position.y - ((y_direct*tempBaseVector.y)/2) < endPos.y) {
							endPos = new Vector2(startPos.x,
							                     inputBasePlanes[i].transform.position.y - ((y_direct*tempBaseVector.y)/2));
						}
					}
				}
			}
		}
		
		// Content narrower than the view cannot scroll. Otherwise, rightward content can move left
		// by its overflow: width 10, view 4 and a left anchor give min -6; a centre anchor with
		// last item width 2 adds (4 - 2) / 2, giving -7.
		if(exampleExternObjectCount != 0) {
			if(movingType == MovingType.Horizontal) {
				if(Mathf.Abs(endPos.x-startPos.x) < Mathf.Abs(displayPosW.y-displayPosW.x)) {
					slideRangeMin = 0;
					slideRangeMax = 0;
				} else if(x_direct>0) {
					if(extenObjectAnchor == TeldatiaAnchor.LowerLeft || extenObjectAnchor == TeldatiaAnchor.MiddleLeft || extenObjectAnchor == TeldatiaAnchor.UpperLeft) {
						slideRangeMin = (0 - (Mathf.Abs(endPos.x-startPos.x) - baseSize.x));
					} else if(extenObjectAnchor == TeldatiaAnchor.LowerCenter || extenObjectAnchor == TeldatiaAnchor.MiddleCenter || extenObjectAnchor == TeldatiaAnchor.UpperCenter) {
						slideRangeMin = (0 - (Mathf.Abs(endPos.x-startPos.x) - baseSize.x + (baseSize.x-tempBaseVector.x)/2));
					} else {
						slideRangeMin = (0 - (Mathf.Abs(endPos.x-startPos.x) - baseSize.x + (baseSize.x-tempBaseVector.x)));
					}
					slideRangeMax = 0;
				} else {
					// Leftward content mirrors this with a positive maximum and a zero minimum.
					slideRangeMin = 0;
					if(extenObjectAnchor == TeldatiaAnchor.LowerRight || extenObjectAnchor == TeldatiaAnchor.MiddleRight || extenObjectAnchor == TeldatiaAnchor.UpperRight) {
						slideRangeMax = (0 + (Mathf.Abs(startPos.x-endPos.x) - baseSize.x));
					} else if(extenObjectAnchor == TeldatiaAnchor.LowerCenter || extenObjectAnchor == TeldatiaAnchor.MiddleCenter || extenObjectAnchor == TeldatiaAnchor.UpperCenter) {
						slideRangeMax = (0 + (Mathf.Abs(startPos.x-endPos.x) - baseSize.x + (baseSize.x-tempBaseVector.x)/2));
					} else {
						slideRangeMax = (0 + (Mathf.Abs(startPos.x-endPos.x) - baseSize.x + (baseSize.x-tempBaseVector.x)));
					}
				}
			} else {
				// Downward content can move up, so max is positive; upward content gets a negative
				// min. The anchor terms use baseSize.y and the last item's height.
				if(Mathf.Abs(endPos.y-startPos.y) < Mathf.Abs(displayPosH.y-displayPosH.x)) {
					slideRangeMin = 0;
					slideRangeMax = 0;
				} else if(y_direct<0) {
					slideRangeMin = 0;
					if(extenObjectAnchor == TeldatiaAnchor.UpperCenter || extenObjectAnchor == TeldatiaAnchor.UpperRight || extenObjectAnchor == TeldatiaAnchor.UpperLeft) {
						slideRangeMax = (0 + (Mathf.Abs(endPos.y-startPos.y) - baseSize.y));
					} else if(extenObjectAnchor == TeldatiaAnchor.MiddleCenter || extenObjectAnchor == TeldatiaAnchor.MiddleLeft || extenObjectAnchor == TeldatiaAnchor.MiddleRight) {
						slideRangeMax = (0 + (Mathf.Abs(endPos.y-startPos.y) - baseSize.y + (baseSize.y-tempBaseVector.y)/2));
					} else {
						slideRangeMax = (0 + (Mathf.Abs(endPos.y-startPos.y) - baseSize.y + (baseSize.y-tempBaseVector.y)));
					}
				} else {
					if(extenObjectAnchor == TeldatiaAnchor.LowerCenter || extenObjectAnchor == TeldatiaAnchor.LowerLeft || extenObjectAnchor == TeldatiaAnchor.LowerRight) {
						slideRangeMin = (0 - (Mathf.Abs(startPos.y-endPos.y) - baseSize.y));
					} else if(extenObjectAnchor == TeldatiaAnchor.MiddleCenter || extenObjectAnchor == TeldatiaAnchor.MiddleLeft || extenObjectAnchor == TeldatiaAnchor.MiddleRight) {
						slideRangeMin = (0 - (Mathf.Abs(startPos.y-endPos.y) - baseSize.y + (baseSize.y-tempBaseVector.y)/2));
					} else {
						slideRangeMin = (0 - (Mathf.Abs(startPos.y-endPos.y) - baseSize.y + (baseSize.y-tempBaseVector.y)));
					}
					slideRangeMax = 0;
				}
			}
		} else {
			// Without template copies the range is measured from the transform: with the transform
			// at x 0, view width 4 and content from -2 to 9, min = -(9 - 2) = -7 and max = 2 - 2 =
			// 0.
			if(movingType == MovingType.Horizontal) {
				if(Mathf.Abs(endPos.x-startPos.x) < Mathf.Abs(displayPosW.y-displayPosW.x)) {
					slideRangeMin = 0;
					slideRangeMax = 0;
				} else {
					slideRangeMin = (0 - (Mathf.Abs(endPos.x-transform.position.x) - (baseSize.x/2)));
					slideRangeMax = (0 + (Mathf.Abs(startPos.x-transform.position.x) - (baseSize.x/2)));
				}
			} else {
				if(Mathf.Abs(endPos.y-startPos.y) < Mathf.Abs(displayPosH.y-displayPosH.x)) {
					slideRangeMin = 0;
					slideRangeMax = 0;
				} else {
					slideRangeMin = (0 - (Mathf.Abs(startPos.y-transform.position.y) - (baseSize.y/2)));
					slideRangeMax = (0 + (Mathf.Abs(endPos.y-transform.position.y) - (baseSize.y/2)));
				}
			}
		}
		
		// Applies visibility for the new range and positions.
		CheckAllChildPosition();
	}



	//檢查物件是否超出範圍, 有超出範圍者，關閉mesh render,
	public void CheckAllChildPosition() {
		//有開啟遮罩功能:側處理, 關閉則不需處理
		if(isMaskOutSideObject && externObjects.Length>0){
			// Runs only when masking is on; externObjects must not be null here, and null entries
			// are skipped by the callee.
			foreach(GameObject checkCount in externObjects) {
				ExternObjectCheckIsAble(checkCount);
			}
		}
	}
	
	/// <summary>
	/// An item counts as visible when its rectangle overlaps the touch rectangle at all. With a
	/// view from x -2 to 2, an item centred at 2.4 with width 1 has a left edge of 1.9 and stays
	/// visible.
	/// </summary>
	public void ExternObjectCheckIsAble(GameObject checkObject, LayerLayout checkLayout = LayerLayout.None) {
		bool isRender = false; 
			
		if(checkObject == null) {
			return;
		}
		
		TeldatiaBasePlane compoent = checkObject.GetComponent<TeldatiaBasePlane>();
		if(compoent == null) {
			return;
		}
		
		Vector2 realSize;
		Vector2 calculateSize;
		
		realSize = new Vector2(checkObject.transform.position.x+(compoent.meshWidth/2),
		                       checkObject.transform.position.x-(compoent.meshWidth/2));
		
		calculateSize = new Vector2(checkObject.transform.position.y+(compoent.meshHeight/2),
	                                checkObject.transform.position.y-(compoent.meshHeight/2));
		
		//X軸向
		if(realSize.x >= touchRange.touchRange.x && realSize.y <= touchRange.touchRange.y &&
           calculateSize.x >= touchRange.touchRange.z && calculateSize.y <= touchRange.touchRange.w) {
			isRender = true;
		} else {
			isRender = false;
		}
		
		//關閉mesh佔用
		MeshRenderer[] renderComponent = checkObject.GetComponentsInChildren<MeshRenderer>(true);
		if(renderComponent != null) {
			foreach(MeshRenderer render in renderComponent) {
				render.enabled = isRender;
			}
		}
		
		//關閉碰撞
		Collider[] boxComponent = checkObject.GetComponentsInChildren<Collider>();
		if(boxComponent != null) {
			foreach(Collider render in boxComponent) {
				render.enabled = isRender;
			}
		}
	}

	//呼叫滑動
	/*
		例子:	float[] slideRage = Layout.GetComponent<TeldatiaLayerSlideAndExtern>().GetSlideRange();
     			layout.GetComponent<TeldatiaLayerSlideAndExtern>().CallMoving((-slideRage[0] + slideRage[1])*i);
     
     */
	public void CallMoving(float _movingDistance, TouchPhase touchStatus = TouchPhase.Moved, bool IsNext = false) {
		// A Began phase only raises breakMoving, so a running Moving coroutine stops at its next
		// step and the target is left unchanged.
		LayerLayout direct = LayerLayout.Right;
		
		if(touchStatus == TouchPhase.Began) {
			breakMoving = true;
			return;
		}
		
		if(isFixedSlide && touchStatus == TouchPhase.Ended) {
			
			//固定距離
			float directStatus = 0;
			
			//增加擴展方向求出每次移動量
			float everyDelta = 1;		
			
			//如果有超過兩頁，就把移動範圍平分
			if(extrenPage > 1) {
				if(movingType == MovingType.Horizontal) {
					// Page step = (range + view) / pages. With min -8, max 0, baseSize.x 4 and 3
					// pages, the step is 12 / 3 = 4.
					everyDelta = (slideRangeMax - slideRangeMin + baseSize.x) / (float)extrenPage;
				} else {
					everyDelta = (slideRangeMax - slideRangeMin + baseSize.y) / (float)extrenPage;
				}
			}
			
			//判斷正負
			if(_movingDistance == 0) {
				// Sign of the drag; it only matters when IsNext adds a whole view width before
				// rounding.
				directStatus = 0;
			} else {
				//正負
				directStatus = (_movingDistance > 0) ? 1 : -1;
			}
			
			
			//決定移動距離
			if(movingType == MovingType.Horizontal) {
				
				float roundPage = 0;
				if(IsNext) {
					// IsNext rounds from one view width ahead in the drag direction instead of the
					// current position.
					roundPage = Mathf.Round(((movingTargetPos.x + (displayPosW.y-displayPosW.x)*directStatus)/(everyDelta)));
				} else {
					roundPage = Mathf.Round((movingTargetPos.x/everyDelta));
				}
				// Converts the rounded page into a relative move. With x_direct 1, target -5 and
				// step 4: round(-1.25) = -1, so -4 + 5 = 1, moving right to -4.
				movingDistaince = (roundPage * everyDelta) - (Mathf.Abs(movingTargetPos.x) * (x_direct*-1));
				
			} else {
				float roundPage = 0;
				if(IsNext) {
					roundPage = Mathf.Round(((movingTargetPos.y + (displayPosH.y-displayPosH.x)*directStatus)/(everyDelta)));
				} else {
					roundPage = Mathf.Round((movingTargetPos.y/everyDelta));
				}
				movingDistaince = (roundPage * everyDelta) - (Mathf.Abs(movingTargetPos.y) * (y_direct*-1));
				
			}
			
		} else {
			
			// Free sliding, or a non-Ended phase, uses the given distance unchanged.
			movingDistaince = _movingDistance;
			
		}

		
		
		Vector2 target = Vector2.zero;
		
		// The sign chooses the direction and the magnitude moves the target, clamped to the range:
		// target -6 plus 10 with max 0 ends at 0. Zero takes the Left or Down branch without
		// moving.
		if(movingType == MovingType.Horizontal) {
			if(movingDistaince > 0) {
				direct = LayerLayout.Right;
			} else {
				direct = LayerLayout.Left;
			}
				
			if(direct == LayerLayout.Right) {
				target = new Vector2(movingTargetPos.x + Mathf.Abs(movingDistaince), movingTargetPos.y);
				if(target.x > slideRangeMax) {
					target = new Vector2(slideRangeMax, target.y);
				}
			} else {
				target = new Vector2(movingTargetPos.x - Mathf.Abs(movingDistaince), movingTargetPos.y);
				if(target.x < slideRangeMin) {
					target = new Vector2(slideRangeMin, target.y);
				}
			}
		} else {
			if(movingDistaince > 0) {
				direct = LayerLayout.Up;
			} else {
				direct = LayerLayout.Down;
			}
				
			if(direct == LayerLayout.Down) {
				target = new Vector2(movingTargetPos.x, movingTargetPos.y - Mathf.Abs(movingDistaince));
				if(target.y < slideRangeMin) {
					target = new Vector2(target.x, slideRangeMin);
				}
			} else {
				target = new Vector2(movingTargetPos.x, movingTargetPos.y + Mathf.Abs(movingDistaince));
				if(target.y > slideRangeMax) {
					target = new Vector2(target.x, slideRangeMax);
				}
			}
		}
		
		// A running coroutine reads this each step, so a new call retargets it in flight.
		movingTargetPos = target;
		
		//開始插值
		if(!slideStatus) {
			// Starts the coroutine only when none is running; otherwise it only refreshes
			// visibility.
			StartCoroutine("Moving", direct);
		} else {
			CheckAllChildPosition();
		}
	}
	
	/// <summary>
	/// lerpTime gains deltaTime / movingSpeed per step, so movingSpeed is roughly the travel time
	/// in seconds. The start offset is captured once, while the target is reread every step.
	/// </summary>
	IEnumerator Moving(LayerLayout targetDirect) {
		//初始化
		slideStatus = true;
		float lerpTime = 0;
		
		Vector2 defaultV = this.basePos;
		
		while(true) {
			
			// An interruption leaves basePos where it is and resets the flag for the next run.
			if(breakMoving) {
				breakMoving = false;
				break;
			}
			
			lerpTime += (Time.deltaTime/movingSpeed);
			float newPosX = Mathf.Lerp(defaultV.x, movingTargetPos.x, lerpTime);
			float newPosY = Mathf.Lerp(defaultV.y, movingTargetPos.y, lerpTime);
			
			basePos = new Vector2(newPosX, newPosY);
			
			//歸置
			if(lerpTime >= 1) {
				// Lerp clamps its parameter at 1, so this is the exact target.
				basePos = (Vector2)new Vector3(newPosX, newPosY);
				
				CheckAllChildPosition();
				
				//發送信息(if有需求)
				SendReviceObjectSlidePage();
				
				break;
			}
			
			CheckAllChildPosition();
			
			//發送信息(if有需求)
			SendReviceObjectSlidePage();
			
			yield return new WaitForSeconds(Time.deltaTime);
		}
		
		// Clearing slideStatus lets the next CallMoving start a new coroutine.
		StopCoroutine("Moving");
		
		slideStatus = false;
		
		yield return null;
	}
	
	/// <summary>
	/// 查詢現在的頁數
	/// </summary>
	/// <returns>現在的頁數與移動百分比</returns>
	public float SendReviceObjectSlidePage() {
		// Fixed slides report a rounded page index measured from slideRangeMax (Right or Up) or
		// from slideRangeMin, with page size baseSize, or the template mesh size when the count is
		// zero. Free slides report a fraction: Right with range -8..0 and basePos.x -2 gives 0.25.
		float pagePercentage = 0;
		if(movingType == MovingType.Horizontal) {
			
			if(isFixedSlide) {
				if(extenDirect1 == LayerLayout.Right) {
					if(rowCount == 0) {
						pagePercentage = Mathf.Round((slideRangeMax-basePos.x)/targetObject.GetComponent<TeldatiaBasePlane>().meshWidth);
					} else {
						pagePercentage = Mathf.Round((slideRangeMax-basePos.x)/baseSize.x);
					}
				} else {
					if(rowCount == 0) {
						pagePercentage = Mathf.Round((basePos.x-slideRangeMin)/targetObject.GetComponent<TeldatiaBasePlane>().meshWidth);
					} else {
						pagePercentage = Mathf.Round((basePos.x-slideRangeMin)/baseSize.x);
					}
				}
						
			} else {
				if(extenDirect1 == LayerLayout.Right) {
					pagePercentage = (slideRangeMax-basePos.x) / (slideRangeMax-slideRangeMin);
				} else {
					pagePercentage = (basePos.x-slideRangeMin) / (slideRangeMax-slideRangeMin);
				}
			}
					
		} else {
			if(isFixedSlide) {
				if(extenDirect1 == LayerLayout.Up) {
					if(columnCount == 0) {
						pagePercentage = Mathf.Round((slideRangeMax-basePos.y)/targetObject.GetComponent<TeldatiaBasePlane>().meshHeight);
					} else {
						pagePercentage = Mathf.Round((slideRangeMax-basePos.y)/baseSize.y);
					}
				} else {
					if(columnCount == 0) {
						pagePercentage = Mathf.Round((basePos.y-slideRangeMin)/targetObject.GetComponent<TeldatiaBasePlane>().meshHeight);
					} else {
						pagePercentage = Mathf.Round((basePos.y-slideRangeMin)/baseSize.y);
					}
				}
			} else {
				if(extenDirect1 == LayerLayout.Up) {
					pagePercentage = (slideRangeMax-basePos.y) / (slideRangeMax-slideRangeMin);
				} else {
					pagePercentage = (basePos.y-slideRangeMin) / (slideRangeMax-slideRangeMin);
				}
			}
		}
		
		if(reciveMessageObject != null) {
			// Posts the value to the receiver without requiring a handler.
			reciveMessageObject.SendMessage(reciveMethod, pagePercentage, SendMessageOptions.DontRequireReceiver);
		}
		
		return (pagePercentage);
	}
	
	//取得滑動狀態
	public bool GetSlideStatus() {
		// True while the Moving coroutine is running.
		return slideStatus;
	}
	
	//移動到開始
	public void MovingToStart(bool isNow = false) {
		
		// Does nothing at zero offset. isNow jumps at once, horizontally to slideRangeMax and
		// vertically to slideRangeMin, and syncs movingTargetPos so a running lerp heads there
		// too.
		if(basePos != Vector2.zero) {
			if(isNow) {
				breakMoving = true;
				if(movingType == MovingType.Horizontal) {
					basePos = new Vector2(slideRangeMax, basePos.y);
				} else {
					basePos = new Vector2(basePos.x, slideRangeMin);
				}
				
				movingTargetPos = new Vector3(basePos.x, basePos.y, movingTargetPos.z);
				breakMoving = false;
			} else {
				// With a zero range this moves by -|offset|; otherwise it requests minus the full
				// range length, which CallMoving clamps at slideRangeMin.
				if(Mathf.Abs(slideRangeMax-slideRangeMin)==0) {
					if(movingType == MovingType.Horizontal) {
						CallMoving(-1 * Mathf.Abs(basePos.x), TouchPhase.Moved, false);
					} else {
						CallMoving(-1 * Mathf.Abs(basePos.y), TouchPhase.Moved, false);
					}
				} else {
					CallMoving(-1 * Mathf.Abs(slideRangeMax-slideRangeMin), TouchPhase.Moved, false);
				}
				
			}
		}
	}
	
	//移動到最後
	public void MovingToEnd(bool isNow = false) {
		// Has no zero-offset guard. isNow jumps horizontally to slideRangeMin and vertically to
		// slideRangeMax.
		if(isNow) {
			breakMoving = true;
			if(movingType == MovingType.Horizontal) {
				basePos = new Vector2(slideRangeMin, basePos.y);
			} else {
				basePos = new Vector2(basePos.x, slideRangeMax);
			}
			movingTargetPos = new Vector3(basePos.x, basePos.y, movingTargetPos.z);
			breakMoving = false;
		} else {
			// Animated: with a zero range it moves by +|offset|; otherwise by the full range
			// length, clamped at slideRangeMax.
			if(Mathf.Abs(slideRangeMax-slideRangeMin)==0) {
				if(movingType == MovingType.Horizontal) {
					CallMoving(1 * Mathf.Abs(basePos.x-Mathf.Abs(slideRangeMax-slideRangeMin)), TouchPhase.Moved, false);
				} else {
					CallMoving(1 * Mathf.Abs(basePos.y-Mathf.Abs(slideRangeMax-slideRangeMin)), TouchPhase.Moved, false);
				}
				
			} else {
				CallMoving(1 * Mathf.Abs(slideRangeMax-slideRangeMin), TouchPhase.Moved, false);
			}
		}

	}
	
	//移動到指定位置
	public void MovingToTargetPage(float targetPoint) {
		
		// Converts targetPoint into an offset distance, then requests a move relative to the
		// current offset.
		float tempPage = this.SendReviceObjectSlidePage();
		float dis = 0;
		if(targetObject == null) {
			return;
		}
		
		TeldatiaBasePlane tempTargetPlane = targetObject.GetComponent<TeldatiaBasePlane>();
		
		//如果指定頁數
		if(isFixedSlide) {
			//計算移動尺吋
			if(movingType == MovingType.Horizontal) {
				// Fixed slides use page × page size: the template mesh size when the count on that
				// axis is zero, otherwise baseSize.
				if(rowCount == 0) {
					dis = targetPoint * tempTargetPlane.meshWidth;
				} else {
					dis = targetPoint * baseSize.x;
				}
			} else {
				if(columnCount == 0) {
					dis = targetPoint * tempTargetPlane.meshHeight;
				} else {
					dis = targetPoint * baseSize.y;
				}
				
			}
		} else {	//指定距離
			// Free slides treat targetPoint as a fraction of the range length.
			dis = (targetPoint/1) * (Mathf.Abs(slideRangeMax-slideRangeMin));
		}
		
		if(Mathf.Abs(slideRangeMax-slideRangeMin)!=0) {
			if(movingType == MovingType.Horizontal) {
				if(x_direct>0) {
					// CallMoving adds to movingTargetPos, so when idle this lands at -dis: page 2,
					// baseSize.x 4 and basePos.x -2 give -6, reaching -8.
					CallMoving((-1 * dis - (float)(basePos.x)), TouchPhase.Moved, false);
				} else {
					CallMoving((dis - (float)(basePos.x)), TouchPhase.Moved, false);
				}
			} else {
				if(y_direct>0) {
					CallMoving((-1 * dis - (float)(basePos.y)), TouchPhase.Moved, false);
				} else {
					CallMoving((dis - (float)(basePos.y)), TouchPhase.Moved, false);
				}
			}
		} else {
			// With no range this requests a zero move.
			CallMoving(1 * Mathf.Abs(slideRangeMax-slideRangeMin), TouchPhase.Moved, false);
		}
	}
	
	/// <summary>
	/// Signature of completion listeners; status is true when a layout pass finishes.
	/// </summary>
	public delegate void StatusHandler(bool status);
}
