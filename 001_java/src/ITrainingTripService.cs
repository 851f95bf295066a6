/*
 * Declares two settable long values for the next opening time.
 */
using UnityEngine;

public interface ITrainingTripService
{
    long SnextOpenTime { get; set; }
    long nextOpenTime_datetime { get; set; }
}
