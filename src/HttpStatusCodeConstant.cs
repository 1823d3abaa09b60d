/// <summary>
/// HTTP status codes that the server also sends in a response body's "switch" field.
/// </summary>
public enum HttpStatusCodeConstant
{
	OK = 200,
	REQUEST_TIMEOUT = 408,
	CONFLICT = 409,
}
