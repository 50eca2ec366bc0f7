using System;
using System.Net;
using System.IO;
using System.Text;

namespace SybeVo.PocketSkyView
{
	/// <summary>
	/// HttpWebRequest と HttpWebResponse を提供します。
	/// </summary>
	public class HTTPAgent
	{
		/// <summary>
		/// HttpWebRequest を提供します。
		/// </summary>
		public HttpWebRequest Request;
		/// <summary>
		/// HttpWebResponse を提供します。
		/// </summary>
		public HttpWebResponse Response;
		/// <summary>
		/// 例外を保持します。
		/// </summary>
		public WebException Exception;
		/// <summary>
		/// 通信プロキシを保持します。
		/// </summary>
		public WebProxy Proxy;
		/// <summary>
		/// HTTPの戻り値を保持します。
		/// </summary>
		public HttpStatusCode StatusCode;
		/// <summary>
		/// HTTPの戻り値の解釈を保持します。
		/// </summary>
		public string StatusDescription;

		/// <summary>
		/// 顧客がイベントを受けたい場合に指定します。
		/// </summary>
		public IHTTPAgentEvent Event;
		private int ReadBuffer = 1024;
		private string UrlPrefix = "http://";

		private HTTPAgent()
		{
		}

		/// <summary>
		/// Every caller shares this one instance, and each request overwrites its Request, Response
		/// and error fields.
		/// </summary>
		private static HTTPAgent agent = new HTTPAgent();

		/// <summary>
		/// インスタンスを取得します。
		/// </summary>
		/// <returns></returns>
		public static HTTPAgent GetInstance()
		{
			return agent;
		}

		/// <summary>
		/// Get通信を行い、ファイルを保存します。
		/// </summary>
		/// <param name="url"></param>
		/// <param name="savePath"></param>
		/// <param name="force"></param>
		/// <returns></returns>
		public bool Get(string url, string savePath, bool force)
		{
			// An existing file is kept without touching the network unless force is set; true then
			// means the file is present, not freshly downloaded.
			if (!force && System.IO.File.Exists(savePath))
			{
				return true;
			}

			//Requestの設定
			SetRequest(url);

			//TimeStamp
			if (!force && System.IO.File.Exists(savePath))
			{
				Request.IfModifiedSince = System.IO.File.GetLastWriteTime(savePath);
			}

			//Response
			if (!GetResponce("", 0))
			{
				// An error response (404 and the like) is closed once the callbacks have seen it.
				if (Response != null)
				{
					Response.Close();
				}
				return false;
			}

			//Directory
			if (!"".Equals(System.IO.Path.GetDirectoryName(savePath)) && !System.IO.Directory.Exists(System.IO.Path.GetDirectoryName(savePath)))
			{
				// The folder is created only after a response arrived, so a failed request leaves
				// no new folder behind.
				try
				{
					System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(savePath));
				}
				catch (Exception e)
				{
					return false;
				}
			}

			//Get
			if (!GetFile(savePath))
			{
				return false;
			}

			return true;
		}

		/// <summary>
		/// HttpWebRequestを設定します。
		/// </summary>
		/// <param name="url"></param>
		private void SetRequest(string url)
		{
			url = UrlPrefix + url.Replace(@"http://", "");
			Request = (HttpWebRequest)WebRequest.Create(url);
		}

		/// <summary>
		/// HttpWebResponseを取得します。
		/// </summary>
		/// <param name="proxyaddress"></param>
		/// <param name="proxyport"></param>
		/// <returns></returns>
		private bool GetResponce(string proxyaddress, int proxyport)
		{
			//Before
			if (Event != null)
			{
				Event.BeforeResponce();
			}

			// Nothing from an earlier request is handed to this one's callbacks.
			Response = null;
			Exception = null;
			try
			{
				//Proxy
				if (!"".Equals(proxyaddress))
				{
					// Only a non-empty proxy address changes the process-wide
					// GlobalProxySelection; Get passes an empty one, so the current setting is
					// left as is.
					Proxy = new WebProxy(proxyaddress, proxyport);
					Proxy.BypassProxyOnLocal = true;
					GlobalProxySelection.Select = Proxy;
				}

				//Response
				Response = (HttpWebResponse)Request.GetResponse();

				return true;
			}
			catch (WebException e)
			{
				Exception = e;
				if (Exception.Status == WebExceptionStatus.ProtocolError)
				{
					// A protocol error such as 404 still carries a response, kept here so
					// StatusCode and the After callback can see it.
					Response = (HttpWebResponse)Exception.Response;
					StatusCode = ((HttpWebResponse)Exception.Response).StatusCode;
					StatusDescription = ((HttpWebResponse)Exception.Response).StatusDescription;
				}

				//Error
				if (Event != null && Response != null)
				{
					Event.ResponceError((HttpWebResponse)Exception.Response);
				}
				return false;
			}
			catch
			{
				//Error
				if (Event != null && Response != null)
				{
					Event.ResponceError((HttpWebResponse)Exception.Response);
				}

				return false;
			}
			finally
			{
				//After
				if (Event != null && Response != null)
				{
					// Runs on success and on failure, as long as some response was received.
					Event.AfterResponce(Response);
				}
			}
		}

		/// <summary>
		/// HttpWebResponceでGetしたファイルを保存します。
		/// </summary>
		/// <param name="fullpath"></param>
		public bool GetFile(string fullpath)
		{
			if (Event != null)
			{
				Event.BeforeReceiveStream();
			}

			try
			{
				using (Stream stream = Response.GetResponseStream())
				{
					// FileMode.Create truncates any existing file; a failed download removes what
					// it wrote (see the catch below).
					using (FileStream fileStream = new FileStream(fullpath, FileMode.Create, FileAccess.Write))
					{
						byte[] buffer = new byte[ReadBuffer];
						int read = 0;
						long received = 0;

						while (true)
						{
							read = stream.Read(buffer, 0, buffer.Length);
							if (read == 0)
								break;
							fileStream.Write(buffer, 0, read);
							received += read;

							if (Event != null)
							{
								// Reports the byte count of this chunk, at most ReadBuffer (1024).
								Event.DuringReceiveStream(read);
							}
						}

						// A connection that drops midway can end the stream early without an
						// error; a body shorter than the announced length is a failed download.
						if (Response.ContentLength >= 0 && received != Response.ContentLength)
						{
							throw new IOException();
						}
					}
					Response.Close();
				}

				if (Event != null)
				{
					Event.AfterReceiveStream();
				}

				return true;

			}
			catch (Exception e)
			{
				// A partial file would pass for a finished download on the next Get.
				try
				{
					System.IO.File.Delete(fullpath);
				}
				catch
				{
				}
				if (Event != null)
				{
					Event.DuringReceiveStreamError(e);
				}

				return false;
			}

		}

		/// <summary>
		/// HttpWebResponceでGetしたファイルを文字列で取得します。
		/// </summary>
		/// <param name="receivedEncoding"></param>
		/// <returns></returns>
		public string GetFileString(Encoding receivedEncoding)
		{
			if (Event != null)
			{
				Event.BeforeReceiveStream();
			}

			StringBuilder builder = new StringBuilder();

			try
			{
				using (Stream stream = Response.GetResponseStream())
				{
					using (StreamReader reader = new StreamReader(stream, receivedEncoding))
					{
						char[] buffer = new char[ReadBuffer];
						int read = reader.Read(buffer, 0, ReadBuffer);
						while (read > 0)
						{
							string data = new string(buffer, 0, read);
							builder.Append(data);

							if (Event != null)
							{
								// Reports the count of the chunk just appended.
								Event.DuringReceiveStream(read);
							}
							read = reader.Read(buffer, 0, ReadBuffer);
						}
					}
					Response.Close();
				}

				if (Event != null)
				{
					Event.AfterReceiveStream();
				}

				return builder.ToString();
			}
			catch (Exception e)
			{
				if (Event != null)
				{
					Event.DuringReceiveStreamError(e);
				}

				// An empty string is returned on failure as well as for an empty body.
				return "";
			}
		}
	}
}
