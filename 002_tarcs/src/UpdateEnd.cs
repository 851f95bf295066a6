using UnityEngine;


/// <summary>
/// End of the update tasks.
/// </summary>
public class UpdateEnd : TordaRixUpdatesTask
{
    //Constructor
    public UpdateEnd(TordaRixUpdatesTask iNextTask)
        : base(iNextTask) { }

    /// <summary>
    /// Work
    /// </summary>
    protected override void Work()
    {
        // There is no Error check here, so this task always calls NextTask with whatever state
        // reaches it.
        NextTask();
    }
}
