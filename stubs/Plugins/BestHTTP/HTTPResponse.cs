// Replacement for the BestHTTP asset over HttpClient: the response handed to the finished callback.
using System.Collections.Generic;
using System.Text;

namespace BestHTTP
{
	public class HTTPResponse
	{
		public int StatusCode { get; internal set; }
		public string Message { get; internal set; }
		public byte[] Data { get; internal set; }
		/// <summary>Header names in lower case, as the asset keeps them.</summary>
		public Dictionary<string, List<string>> Headers { get; } = new Dictionary<string, List<string>>();
		public bool IsSuccess => (StatusCode >= 200 && StatusCode < 300) || StatusCode == 304;
		string dataAsText;
		public string DataAsText => Data == null ? null : (dataAsText ??= Encoding.UTF8.GetString(Data));

		public List<string> GetHeaderValues(string name) => Headers.TryGetValue(name.ToLowerInvariant(), out var v) ? v : null;
		public string GetFirstHeaderValue(string name) => GetHeaderValues(name)?[0];

		internal void AddHeader(string name, IEnumerable<string> values)
		{
			name = name.ToLowerInvariant();
			if (!Headers.TryGetValue(name, out var list)) Headers[name] = list = new List<string>();
			list.AddRange(values);
		}
	}
}
