/// <summary>
/// A FuMo boss's state (FuMoBossStruct.state: 0 processing, 1 success, 2 failed, 3 fled).
/// </summary>
public enum eFumoState
{
    Leave = 3,  //逃跑: the boss has fled
}
