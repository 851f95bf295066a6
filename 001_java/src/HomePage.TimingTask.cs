/*
 * Declares methods to register and cancel Action callbacks and to check deadline IDs against the
 * current time.
 */
using System;

public partial interface IReckonTimingModule
{
	void setOnArriveTimeLogic(Action timingUpExecuteLogic, int timeBlockOfMinuteToCheck = 1);
	void cancelReckonTiming(Action timingUpExecuteLogic);
	Boolean[] isNowTimeOnDeadlinesTimeBlock(params int[] deadlineIDs);
}
