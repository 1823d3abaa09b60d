using BestHTTP;
using LitJson;

/// <summary>
/// Called with the decoded JSON body of a successful CLHttpRequest response.
/// </summary>
public delegate void ParseMethodDelegate(JsonData jd);

/// <summary>
/// Called when a CLHttpRequest has failed and has no retries left.
/// </summary>
public delegate void CustomErrorHandlerDelegate(HTTPRequest request, HTTPResponse response);
