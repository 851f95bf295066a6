/*
 * Declares a delegate type that takes an array of bool flags and returns another.
 */
namespace AnalysisPrefabs
{
    public delegate bool[] AnalysisPrefabsRecord(bool[] status);
}
