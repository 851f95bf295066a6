/// <summary>
/// Result of a request as the soul screens receive it: the response's errorCode byte (0 is
/// success), or a failure on the client's side of the connection. Backed by byte, so a boxed
/// errorCode unboxes to it.
/// </summary>
public enum Error_Code : byte
{
	Success = 0,
	Fail_Connect = 1,
	Crypto_Failed = 2,
	Response_Parsing_Error = 3,
}
