/*
 * Waits _DelayTime seconds after Start, then calls MovingToEnd(false) once on the
 * TeldatiaLayerSlideAndExtern on the same object.
 */
using UnityEngine;

public class WuYing_MoveToEnd : MonoBehaviour
{
		private TeldatiaLayerSlideAndExtern _teldatiaLayerSlideAndExtern;
		private float _NowTime;
		private bool _isMoveToEnd;
		
		public float _DelayTime;
		// Use this for initialization
		void Start ()
		{
			_NowTime = 0;
			_isMoveToEnd = true;
			_teldatiaLayerSlideAndExtern = gameObject.GetComponent<TeldatiaLayerSlideAndExtern>();
		}
		
		// Update is called once per frame
		void Update ()
		{
			if (_isMoveToEnd)
				_NowTime += Time.deltaTime;
			
			// With _DelayTime at 0 or less, this fires on the first Update.
			if (_isMoveToEnd && _NowTime >= _DelayTime){
				_teldatiaLayerSlideAndExtern.MovingToEnd(false);
				_isMoveToEnd = false;
			}
		}
}
