/*
 * Wraps a remote status service. The constructor fixes a base URL and passcode, and every method
 * joins them with path segments taken from the resource lookup, making one blocking HTTP request
 * per call. SendApiObject and PutApiObject stamp the passcode onto an ApiObject, send it as UTF-8
 * JSON through HttpWebRequest and discard the response body. The GET and DELETE methods put the
 * passcode in the URL, use a per-call HttpClient and parse the reply into StatusAPIResult or
 * QueueAPIResult. They throw an Exception carrying Details when IsValid is false, or carrying the
 * body when the HTTP status is not successful.
 */
using GALVONIX.DataStruct;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Text;

namespace ApiClients
{
    class StatusApiClient
    {

        /// <summary>
        /// Service root that ends in the LookupString(14206) suffix; every request URL is this
        /// value plus a path segment.
        /// </summary>
        private string baseUrl;
        /// <summary>
        /// Sent two ways: written onto ApiObject.Passcode for body requests, and concatenated into
        /// the URL for GET and DELETE requests.
        /// </summary>
        private string passcode;
        public StatusApiClient(string passcode, string serviceUrl)
        {
            // Appends the suffix only when it is missing, so it never doubles: a URL already
            // ending in it is kept as given, and any other URL gets it once.
            if (!serviceUrl.EndsWith(LookupString(14206)))
            {
                baseUrl = serviceUrl + LookupString(14206);
            }
            else
            {
                baseUrl = serviceUrl;
            }
            this.passcode = passcode;

            try
            {
                // Seeds column configuration when LoadConfig returns null; the empty catch
                // swallows any exception from loading or seeding, so a configuration problem never
                // stops the client from being constructed.
                if (new GALVONIX.ColumnConfigurationManager().LoadConfig() == null)
                {
                    new GALVONIX.ColumnConfigurationItem().Seed();
                }
            }
            catch
            {
            }



        }

        /// <summary>
        /// Every path segment, content type and method name used by this class comes from this
        /// lookup by number.
        /// </summary>
        private static string LookupString(int index)
        {
            return Resources2.ResourceStrings.gbj(index);
        }

        /// <summary>
        /// Put does not take in any return
        /// </summary>
        /// <param name="apiObject"></param>
        /// <exception cref="Exception"></exception>
        /// <exception cref="WebException"></exception>
        public void SendApiObject(ApiObject apiObject)
        {
            // Body requests use their own path segment (49014 here, 49124 in PutApiObject) and
            // carry no passcode in the URL.
            string url = this.baseUrl + LookupString(49014);
            // Overwrites the caller's object, so after this call the ApiObject passed in carries
            // this client's passcode.
            apiObject.Passcode = passcode;

            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
            request.ContentType = LookupString(13704);
            request.Method = LookupString(49044);

            String jsonReq = "";

            jsonReq = JsonConvert.SerializeObject(apiObject);


            byte[] byteArray = System.Text.Encoding.UTF8.GetBytes(jsonReq);
            // ContentLength is the UTF-8 byte count, not the string length, and must be set before
            // GetRequestStream is called; a string with non-ASCII characters encodes to more bytes
            // than it has chars.
            request.ContentLength = byteArray.Length;

            using (Stream reqStream = request.GetRequestStream())
            {
                reqStream.Write(byteArray, 0, byteArray.Length);
                reqStream.Close();
            }

            // GetResponse throws WebException for a non-success status, so reaching this block
            // means the request was accepted; the body is read here but not used.
            using (HttpWebResponse resp = (HttpWebResponse)request.GetResponse())
            {
                // Display the status.
                Console.WriteLine(resp.StatusDescription);

                // Get the stream containing content returned by the server.
                // The using block ensures the stream is automatically closed.
                using (Stream dataStream = resp.GetResponseStream())
                {
                    // Open the stream using a StreamReader for easy access.
                    StreamReader reader = new StreamReader(dataStream);
                    string responseFromServer = reader.ReadToEnd();
                    reader.Close();
                    dataStream.Close();
                }

                resp.Close();
            }
        }




        /// <summary>
        /// Read in a json and parse it back to apiOjbect
        /// </summary>
        /// <returns> List<StatusItem> </returns>
        /// <exception cref="Exception"></exception>
        /// <exception cref="WebException"></exception>
        public List<StatusItem> GetStatusItems()
        {
            // The passcode is concatenated directly after the LookupString(49056) segment, which
            // selects this client's status items.
            string url = this.baseUrl + LookupString(49056) + this.passcode;
            using (System.Net.Http.HttpClient client = new System.Net.Http.HttpClient())
            {
                System.Net.Http.HttpResponseMessage response = null;
                try
                {
                    // Blocking on Result wraps any failure in AggregateException; the catch
                    // rethrows its inner exception, so callers see the underlying
                    // HttpRequestException or TaskCanceledException rather than the wrapper.
                    response = client.GetAsync(url).Result;
                }
                catch (Exception ex)
                {
                    if (ex.InnerException != null)
                        throw ex.InnerException;
                    else
                        throw;

                }
                // A non-success status throws with the response body as the message; a successful
                // status still has to pass the IsValid check on the parsed result.
                if (response.IsSuccessStatusCode)
                {
                    string strResultValue = response.Content.ReadAsStringAsync().Result;

                    // NullValueHandling.Ignore leaves properties at their defaults wherever the
                    // JSON has null; an empty body deserializes to null, and reading IsValid then
                    // throws NullReferenceException.
                    var apiResult = JsonConvert.DeserializeObject<StatusAPIResult>(strResultValue,
                        new JsonSerializerSettings { NullValueHandling = NullValueHandling.Ignore });

                    if (apiResult.IsValid)
                    {
                        return apiResult.StatusItems;
                    }
                    else
                    {
                        throw new Exception(apiResult.Details);
                    }
                }
                else
                {
                    throw new Exception(response.Content.ReadAsStringAsync().Result);
                }
            }
        }


        /// <summary>
        /// Delete
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        /// <exception cref="Exception"></exception>
        /// <exception cref="WebException"></exception>
        public void DeleteQueueItemByKey(string name)
        {

            // Appends the LookupString(49100) segment, then the key unchanged, after the passcode.
            string url = this.baseUrl + LookupString(49056) + this.passcode + LookupString(49100) + name;

            using (var client = new System.Net.Http.HttpClient())
            {
                System.Net.Http.HttpResponseMessage response = null;
                try
                {
                    response = client.DeleteAsync(url).Result;
                }
                catch (Exception ex)
                {
                    if (ex.InnerException != null)
                        throw ex.InnerException;
                    else
                        throw;

                }
                if (response.IsSuccessStatusCode)
                {
                    var resultValue = response.Content.ReadAsStringAsync().Result;

                    // Removes every occurrence of the LookupString(0) string from the body before
                    // parsing; GetStatusItems, GetBroadcastItem and GetStatus parse the body
                    // unchanged.
                    var jsonresult = resultValue.Replace(LookupString(0), "");

                    var apiResult = JsonConvert.DeserializeObject<QueueAPIResult>(jsonresult,
                                new JsonSerializerSettings { NullValueHandling = NullValueHandling.Ignore });

                    // On success nothing is returned; only an invalid result raises an exception,
                    // which carries Details.
                    if (!apiResult.IsValid)
                    {
                        throw new Exception(apiResult.Details);
                    }
                }
                else
                {
                    throw new Exception(response.Content.ReadAsStringAsync().Result);
                }
            }
        }

        /// <summary>
        /// Update
        /// </summary>
        /// <param name="apiObject"></param>
        /// <returns></returns>
        /// <exception cref="Exception"></exception>
        /// <exception cref="WebException"></exception>
        public void PutApiObject(ApiObject apiObject)
        {

            // Same request shape as SendApiObject but with the LookupString(49124) segment; the
            // method name still comes from LookupString(49044).
            string url = this.baseUrl + LookupString(49124);

            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
            request.ContentType = LookupString(13704);
            request.Method = LookupString(49044);


            String jsonReq = "";

            // As in SendApiObject, the client's passcode replaces whatever the caller put on the
            // object before it is serialized.
            apiObject.Passcode = passcode;
            jsonReq = JsonConvert.SerializeObject(apiObject);

            byte[] byteArray = System.Text.Encoding.UTF8.GetBytes(jsonReq);
            request.ContentLength = byteArray.Length;

            using (Stream reqStream = request.GetRequestStream())
            {
                reqStream.Write(byteArray, 0, byteArray.Length);
                reqStream.Close();
            }

            using (HttpWebResponse resp = (HttpWebResponse)request.GetResponse())
            {
                // Display the status.
                Console.WriteLine(resp.StatusDescription);

                // Get the stream containing content returned by the server.
                // The using block ensures the stream is automatically closed.
                using (Stream dataStream = resp.GetResponseStream())
                {
                    // Open the stream using a StreamReader for easy access.
                    StreamReader reader = new StreamReader(dataStream);
                    string responseFromServer = reader.ReadToEnd();
                    reader.Close();
                    dataStream.Close();
                }

                resp.Close();
            }
        }


        /// <summary>
        /// Delete Ids all in queue
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        /// <exception cref="Exception"></exception>
        /// <exception cref="WebException"></exception>
        public void DeleteQueueItemById(int id)
        {
            // Same URL as DeleteQueueItemByKey except for the LookupString(49148) segment and the
            // id written with int.ToString, so an id of 42 ends the URL with "42".
            string url = this.baseUrl + LookupString(49056) + this.passcode + LookupString(49148) + id.ToString();

            using (var client = new System.Net.Http.HttpClient())
            {
                System.Net.Http.HttpResponseMessage response = null;
                try
                {
                    response = client.DeleteAsync(url).Result;
                }
                catch (Exception ex)
                {
                    if (ex.InnerException != null)
                        throw ex.InnerException;
                    else
                        throw;

                }
                if (response.IsSuccessStatusCode)
                {
                    var resultValue = response.Content.ReadAsStringAsync().Result;

                    // Strips the same string as DeleteQueueItemByKey before parsing.
                    var jsonresult = resultValue.Replace(LookupString(0), "");

                    var apiResult = JsonConvert.DeserializeObject<QueueAPIResult>(jsonresult,
                                new JsonSerializerSettings { NullValueHandling = NullValueHandling.Ignore });

                    if (!apiResult.IsValid)
                    {
                        throw new Exception(apiResult.Details);
                    }
                }
                else
                {
                    throw new Exception(response.Content.ReadAsStringAsync().Result);
                }
            }
        }


        public BroadcastItem GetBroadcastItem(string name)
        {
            // Uses the LookupString(49160) segment shared with GetStatus, followed by the
            // LookupString(49100) segment and the name, instead of the LookupString(49056) segment
            // used for status and queue items.
            string url = this.baseUrl + LookupString(49160) + this.passcode + LookupString(49100) + name;

            using (var client = new System.Net.Http.HttpClient())
            {
                System.Net.Http.HttpResponseMessage response = null;
                try
                {
                    response = client.GetAsync(url).Result;
                }
                catch (Exception ex)
                {
                    if (ex.InnerException != null)
                        throw ex.InnerException;
                    else
                        throw;

                }
                if (response.IsSuccessStatusCode)
                {
                    var resultValue = response.Content.ReadAsStringAsync().Result;

                    var apiResult = JsonConvert.DeserializeObject<StatusAPIResult>(resultValue,
                                new JsonSerializerSettings { NullValueHandling = NullValueHandling.Ignore });

                    if (apiResult.IsValid)
                    {
                        // Only the BroadcastItemResult part of the parsed StatusAPIResult reaches
                        // the caller.
                        return apiResult.BroadcastItemResult;
                    }
                    else
                    {
                        throw new Exception(apiResult.Details);
                    }
                }
                else
                {
                    throw new Exception(response.Content.ReadAsStringAsync().Result);
                }
            }
        }


        public StatusAPIResult GetStatus()
        {
            // Same segment as GetBroadcastItem but without a name, and the whole parsed
            // StatusAPIResult is returned rather than one part of it.
            string url = this.baseUrl + LookupString(49160) + this.passcode;

            using (var client = new System.Net.Http.HttpClient())
            {
                System.Net.Http.HttpResponseMessage response = null;
                try
                {
                    response = client.GetAsync(url).Result;
                }
                catch (Exception ex)
                {
                    if (ex.InnerException != null)
                        throw ex.InnerException;
                    else
                        throw;

                }
                if (response.IsSuccessStatusCode)
                {
                    var resultValue = response.Content.ReadAsStringAsync().Result;

                    var apiResult = JsonConvert.DeserializeObject<StatusAPIResult>(resultValue,
                                new JsonSerializerSettings { NullValueHandling = NullValueHandling.Ignore });

                    if (apiResult.IsValid)
                    {
                        return apiResult;
                    }
                    else
                    {
                        throw new Exception(apiResult.Details);
                    }
                }
                else
                {
                    throw new Exception(response.Content.ReadAsStringAsync().Result);
                }
            }
        }
    }
}
