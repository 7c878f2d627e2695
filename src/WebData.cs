/*
 * Performs a blocking HTTP request and returns the response body as a string, or a small JSON
 * error object when the request throws. The four shorter overloads fill in a 5000 ms timeout, GET
 * and an empty data dictionary, then call the full overload. For POST it writes the dictionary as
 * a URL-encoded form body before reading the response as UTF-8.
 */
using System;
using System.Net;
using System.IO;
using System.Text;
using System.Collections.Generic;

public class WebData
{
	public string WebURLParse(string url)
	{
		return WebURLParse(url, 5000, WebMethod.GET, new Dictionary<string, string>());
	}
	
	public string WebURLParse(string url, int timeOut)
	{
		return WebURLParse(url, timeOut, WebMethod.GET, new Dictionary<string, string>());
	}
	
	public string WebURLParse(string url, WebMethod method)
	{
		return WebURLParse(url, 5000, method, new Dictionary<string, string>());
	}
	
	public string WebURLParse(string url, int timeOut, WebMethod method)
	{
		return WebURLParse(url, timeOut, method, new Dictionary<string, string>());
	}
	
	public string WebURLParse(string url, int timeOut, WebMethod method, Dictionary<string, string> data)
	{
			string result = String.Empty;
			
			try
			{
				HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
				// Timeout is in milliseconds, so 5000 means five seconds.
				request.Timeout = timeOut;
				// The enum name, upper-cased, becomes the HTTP verb, e.g. WebMethod.GET gives GET.
				request.Method = method.ToString().ToUpper();
				// A POST sends the data as a form, e.g. Action=ip2details&Key=k.
				if (method == WebMethod.POST)
				{
					string form = string.Empty;
					foreach (KeyValuePair<string, string> pair in data)
					{
						// Each key and value is percent-escaped, e.g. a space becomes %20, so & or
						// = inside a value cannot split a pair.
						form += (form.Length > 0 ? "&" : string.Empty) + Uri.EscapeDataString(pair.Key) + "=" + Uri.EscapeDataString(pair.Value);
					}
					byte[] body = Encoding.UTF8.GetBytes(form);
					request.ContentType = "application/x-www-form-urlencoded";
					// The length is set before GetRequestStream opens the body, as HttpWebRequest
					// requires.
					request.ContentLength = body.Length;
					using (Stream requestStream = request.GetRequestStream())
					{
						requestStream.Write(body, 0, body.Length);
					}
				}
				using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
				{
					Stream dataStream = response.GetResponseStream();
					using (StreamReader reader = new StreamReader(dataStream, Encoding.UTF8))
					{
						result = reader.ReadToEnd();
					}
				}
			}
			catch (HttpListenerException ex)
			{
				result = "{\"Error\":{\"Type\":\"HttpListenerException\",\"Code\": \"" + ex.ErrorCode + "\",\"Message\": \"" + ex.Message + "\"}}";
			}
			catch (ProtocolViolationException ex)
			{
				result = "{\"Error\":{\"Type\":\"ProtocolViolationException\",\"Message\": \"" + ex.Message + "\"}}";
			}
			catch (WebException ex)
			{
				// Timeouts and non-success HTTP statuses arrive here, so the caller gets the
				// exception message rather than the server's body.
				result = "{\"Error\":{\"Type\":\"WebException\",\"Message\": \"" + ex.Message + "\"}}";
			}
			catch (Exception ex)
			{
				result = "{\"Error\":{\"Type\":\"Exception\",\"Message\": \"" + ex.Message + "\"}}";
			}
			
			return result;
	}

	void Start()
	{
	}

	void Update()
	{
	}
}
