/*
 * Hosts one RobotTianMing and ticks it every frame. Pressing S sets it playing and restarts its
 * flow at SetData; pressing P pauses it.
 */
using UnityEngine;

public class RobotModule : GUIBaseModule {
    
    RobotTianMing _RobotTianMing;
    
    void Start() {
        TeldatiaDebug.Log("START ROBOT");
        _RobotTianMing = null;
        _RobotTianMing = new RobotTianMing();
    }

    void Update() {
        if (Input.GetKeyDown("s") && _RobotTianMing != null) {
            _RobotTianMing.isPlay = true;
            _RobotTianMing.InitRobot();
        }
        
        if( _RobotTianMing != null ) {
            _RobotTianMing.Update();
        }       
        
        if (Input.GetKeyDown("p") && _RobotTianMing != null) {
            _RobotTianMing.isPlay = false;
        }
    }

}
