/// <summary>
/// Names three record operations, SET, GET and DELETE, as 0 to 2.
/// </summary>
public enum eRecordType
{
    SET = 0,
    GET = 1,
    DELETE = 2
}
