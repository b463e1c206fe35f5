using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Runtime.CompilerServices;
using System.Text;
using GALVONIX;
using GALVONIX.DataStruct;
using Resources2;
using Newtonsoft.Json;

namespace QueueApi
{
	internal class QueueApiClient
	{
		private string baseUrl;

		private string apiKey;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public QueueApiClient(string apiKey, string serviceUrl)
		{
			this.apiKey = apiKey;
			// The suffix is appended only when it is missing, so baseUrl always ends with it
			// whichever form the caller passes.
			if (!serviceUrl.EndsWith(QueueApiClient.ResolveString(14206)))
			{
				this.baseUrl = serviceUrl + QueueApiClient.ResolveString(14206);
			}
			else
			{
				this.baseUrl = serviceUrl;
			}
			try
			{
				// The default column layout is seeded only when no saved configuration loads. Any
				// failure here is swallowed, so the client is still constructed.
				if (new ColumnConfigurationManager().LoadConfig() == null)
				{
					new ColumnConfigurationItem().Seed();
				}
			}
			catch
			{
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public List<QueueItem> FetchQueueItems()
		{
			string url = this.baseUrl + QueueApiClient.ResolveString(49210) + this.apiKey;
			using (HttpClient httpClient = new HttpClient())
			{
				HttpResponseMessage httpResponseMessage = null;
				try
				{
					// Blocking on .Result wraps failures in an AggregateException. Rethrowing the
					// inner exception lets callers see the underlying network error instead.
					httpResponseMessage = httpClient.GetAsync(url).Result;
				}
				catch (Exception ex)
				{
					if (ex.InnerException != null)
					{
						throw ex.InnerException;
					}
					throw;
				}
				// On a non-success status, the response body becomes the exception message.
				if (!httpResponseMessage.IsSuccessStatusCode)
				{
					throw new Exception(httpResponseMessage.Content.ReadAsStringAsync().Result);
				}
				string json = httpResponseMessage.Content.ReadAsStringAsync().Result.Replace(QueueApiClient.ResolveString(49252), QueueApiClient.ResolveString(13784));
				QueueAPIResult queueAPIResult = JsonConvert.DeserializeObject<QueueAPIResult>(json, new JsonSerializerSettings
				{
					NullValueHandling = NullValueHandling.Ignore
				});
				// A success status can still carry an invalid result, whose Details become the
				// exception message.
				if (!queueAPIResult.IsValid)
				{
					throw new Exception(queueAPIResult.Details);
				}
				return queueAPIResult.QueueItems;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void PostApiObject(ApiObject apiObject)
		{
			WebRequest webRequest = WebRequest.Create(this.baseUrl + QueueApiClient.ResolveString(49262));
			webRequest.ContentType = QueueApiClient.ResolveString(13704);
			webRequest.Method = QueueApiClient.ResolveString(49044);
			string json = JsonConvert.SerializeObject(apiObject);
			byte[] array = Encoding.UTF8.GetBytes(json);
			// ContentLength counts UTF-8 bytes, not characters, so it is set from the encoded
			// array before the request stream is opened.
			webRequest.ContentLength = array.Length;
			using (Stream stream = webRequest.GetRequestStream())
			{
				stream.Write(array, 0, array.Length);
				stream.Close();
			}
			// GetResponse throws WebException for error statuses, so no status check follows.
			// Disposing the response also closes its stream when reading fails.
			using (WebResponse webResponse = webRequest.GetResponse())
			{
				Console.WriteLine(((HttpWebResponse)webResponse).StatusDescription);
				Stream responseStream = webResponse.GetResponseStream();
				StreamReader streamReader = new StreamReader(responseStream);
				streamReader.ReadToEnd();
				streamReader.Close();
				responseStream.Close();
				webResponse.Close();
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void DeleteQueueItem(int Id)
		{
			// This is the same query as the fetch, with the item number appended.
			string url = this.baseUrl + QueueApiClient.ResolveString(49210) + this.apiKey + QueueApiClient.ResolveString(49148) + Id.ToString();
			HttpClient httpClient = new HttpClient();
			try
			{
				HttpResponseMessage httpResponseMessage = null;
				try
				{
					httpResponseMessage = httpClient.DeleteAsync(url).Result;
				}
				catch (Exception ex)
				{
					if (ex.InnerException != null)
					{
						throw ex.InnerException;
					}
					throw;
				}
				if (!httpResponseMessage.IsSuccessStatusCode)
				{
					throw new Exception(httpResponseMessage.Content.ReadAsStringAsync().Result);
				}
				string json = httpResponseMessage.Content.ReadAsStringAsync().Result.Replace(QueueApiClient.ResolveString(0), QueueApiClient.ResolveString(49252));
				JsonSerializerSettings jsonSerializerSettings = new JsonSerializerSettings();
				jsonSerializerSettings.NullValueHandling = NullValueHandling.Ignore;
				QueueAPIResult queueAPIResult = JsonConvert.DeserializeObject<QueueAPIResult>(json, jsonSerializerSettings);
				if (!queueAPIResult.IsValid)
				{
					throw new Exception(queueAPIResult.Details);
				}
			}
			finally
			{
				if (httpClient != null)
				{
					httpClient.Dispose();
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static string ResolveString(int i)
		{
			return ResourceStrings.gbj(i);
		}
	}
}
