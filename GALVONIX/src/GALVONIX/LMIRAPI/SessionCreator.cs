using System;
using System.IO;
using System.Net;
using System.Text;
using System.Runtime.CompilerServices;
using GALVONIX.Lic;

/// <summary>
/// A class for creating or generating code for a remote session for Logmein Rescue
/// </summary>
namespace GALVONIX.LMIRAPI
{
    /// <summary>
    /// Every public call first checks the product licence. The session token is renewed once it is
    /// more than 18 minutes old.
    /// </summary>
    public class SessionCreator
    {
        /// <summary>
        /// The Web API endpoint that the call will be made to
        /// </summary>
        public const string Endpoint = "https://secure.logmeinrescue.com/API/";

        /// <summary>
        /// This error message is generated from any errors that come from the Logmein API
        /// </summary>
        public string LastError { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] private set; }

        /// <summary>
        /// Private key pass phrase
        /// </summary>
        string _passPhrase = "";
        string _token = "";
        string _sessionToken = "";
        DateTime _lastCheck;

        /// <summary>
        /// The constructor that sets the passPhrase and token so that a session can be made.
        /// The passPhrase and token will be stored for future steps but authetication
        /// needs to happen when this object is instantiated.
        /// </summary>
        /// <param name="passPhrase">The key pass phrase</param>
        /// <param name="token">The generated token</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public SessionCreator(string passPhrase, string token)
        {
            // The credentials are kept so that EnsureAuthenticated can sign in again later without the
            // caller supplying them.
            _passPhrase = passPhrase;
            _token = token;
            // An instance only exists after ApiAuthenticate returned true, so a constructed object
            // always has held a session token at least once.
            if (!ApiAuthenticate(_passPhrase, _token))
            {
                throw new Exception("Can not open session, error was: " + LastError);
            }
        }

        /// <summary>
        /// Called when the constructor is called to authenticate with the API. A private
        /// method on thie class that tries to authenticate with the Logmein API. When the
        /// authentication succeeds the session token and the time of the check are stored.
        /// When it fails, LastError is set to the error returned from the API or to the
        /// message of the exception that was thrown.
        /// </summary>
        /// <returns>True when the authentication succeeded, otherwise false</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        bool ApiAuthenticate(string passPhrase, string token)
        {
            bool authenticated;
            byte[] byteArray;
            WebRequest request;
            string response;
            int colonIndex;
            // The licence is checked before any network call. This path returns false without
            // setting LastError, so the constructor's message then ends with empty error text.
            if (!QLicenseManager.GetInstance.IsLicenseActivated())
            {
                return false;
            }

            try
            {
                string lmiLoginUrl = Endpoint + "Auth.asmx/GALVONIX_Auth?pp=" + passPhrase + "&token=" + token;

                byteArray = Encoding.UTF8.GetBytes(lmiLoginUrl);
                request = WebRequest.Create(Endpoint + "Auth.asmx/GALVONIX_Auth");
                request.Method = "POST";
                request.ContentType = "application/x-www-form-urlencoded";
                request.ContentLength = byteArray.Length;
                using (Stream requestStream = request.GetRequestStream())
                {
                    requestStream.Write(byteArray, 0, byteArray.Length);
                }
                response = GetResponse(request);
                if (response.StartsWith("ERROR"))
                {
                    LastError = response;
                    authenticated = false;
                }
                else
                {
                    // The session token is the text after the last colon, so "X:abc" gives "abc".
                    // With no colon, LastIndexOf returns -1 and the whole response is taken.
                    colonIndex = response.LastIndexOf(':');
                    _sessionToken = response.Substring(colonIndex + 1, response.Length - colonIndex - 1);
                    // The time is only recorded on success. After a failure it keeps its earlier
                    // value, so the next EnsureAuthenticated call tries again.
                    _lastCheck = DateTime.Now;
                    authenticated = true;
                }
            }
            catch (Exception ex)
            {
                LastError = "An error occurred trying to connect with the authentication endpoint: " + ex.Message;
                return false;
            }

            return authenticated;
        }

        /// <summary>
        /// Checks to ensure that the API is authenticated in a protected way. For
        /// any methods on this class that user the API, this method will be called first
        /// to ensure that the connection is authenticated. If the authentication
        /// was more than 18 minutes ago, this method will re-authenticate so that
        /// each request is live.
        /// </summary>
        /// <returns>None</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        void EnsureAuthenticated()
        {
            try
            {
                // This uses local time. A failed re-authentication leaves the old token and the
                // old time in place, so every later call retries until one succeeds.
                // ApiAuthenticate catches its own exceptions, and any others are swallowed here,
                // so the caller goes on with the current token.
                if ((DateTime.Now - _lastCheck) > TimeSpan.FromMinutes(18d))
                {
                    this.ApiAuthenticate(_passPhrase, _token);
                }
            }
            catch { }
        }

        /// <summary>
        /// This method is passed a WebRequest, the response is generated and
        /// returned from the API as per the WebRequest type
        /// </summary>
        /// <param name="request">The type of web request that is to be executed</param>
        /// <returns>The body of the response, or an empty string when there is no HTTP response</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        string GetResponse(WebRequest request)
        {
            string result = "";
            // A non-success HTTP status makes GetResponse throw a WebException before the try
            // block. It reaches the caller, whose catch turns it into LastError.
            HttpWebResponse httpResponse = request.GetResponse() as HttpWebResponse;
            try
            {
                // A response that is not an HttpWebResponse yields an empty string.
                if (httpResponse != null)
                {
                    StreamReader reader = new StreamReader(httpResponse.GetResponseStream());
                    try
                    {
                        result = reader.ReadToEnd();
                    }
                    finally
                    {
                        // The reader is disposed before the response it reads from.
                        if (reader != null)
                        {
                            reader.Dispose();
                        }
                    }
                }
            }
            finally
            {
                if (httpResponse != null)
                {
                    httpResponse.Dispose();
                }
            }

            return result;
        }

        /// <summary>
        /// This method will call upon the API to create a new session code. Each non-empty
        /// key among the last four string arguments is sent paired with the matching value
        /// among the first four string arguments.
        /// </summary>
        /// <returns>The code that was received from the API. If the license is not activated
        /// this function will return 0. If there is an error, this function will return -1 and
        /// the LastError property can be used to read the reason for the error.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int GenerateNewCode(string email, string request_email, string newsession, string chatuser, string customerName, string customerEmail, string customerPhone, string ipaddress, bool tab, bool reactivate, bool pickup, bool createSupportCase)
        {
            byte[] byteArray;
            WebRequest request;
            string strResponse;
            int status;
            if (!QLicenseManager.GetInstance.IsLicenseActivated())
            {
                // 0 tells an inactive licence apart from the -1 returned for every other failure.
                return 0;
            }

            try
            {
                this.EnsureAuthenticated();
                // The orgid parameter is sent with an empty value.
                string LMIURLparams = Endpoint + "AppAPI.asmx/GALVONIX_CreateCodeWithOrgId?token=" + _sessionToken + "&orgid=";
                #region setup lmiurlparams
                // Each customer argument is used as a key, and its value is the matching earlier
                // argument. For example, customerName "name" with email "a" appends "&name=a".
                // Empty or null keys are left out.
                if (!string.IsNullOrEmpty(customerName))
                {
                    LMIURLparams = LMIURLparams + "&" + customerName + "=" + email;
                }

                if (!string.IsNullOrEmpty(customerEmail))
                {
                    LMIURLparams = LMIURLparams + "&" + customerEmail + "=" + request_email;
                }

                if (!string.IsNullOrEmpty(customerPhone))
                {
                    LMIURLparams = LMIURLparams + "&" + customerPhone + "=" + newsession;
                }

                if (!string.IsNullOrEmpty(ipaddress))
                {
                    LMIURLparams = LMIURLparams + "&" + ipaddress + "=" + chatuser;
                }

                byteArray = Encoding.UTF8.GetBytes(LMIURLparams);
                request = WebRequest.Create(Endpoint + "AppAPI.asmx/GALVONIX_CreateCodeWithOrgId");
                request.Method = "POST";
                request.ContentType = "application/x-www-form-urlencoded";
                request.ContentLength = byteArray.Length;
                using (Stream requestStream = request.GetRequestStream())
                {
                    requestStream.Write(byteArray, 0, byteArray.Length);
                }
                #endregion
                strResponse = GetResponse(request);
                if (!strResponse.StartsWith("ERROR"))
                {
                    // The status is the integer between the first and second colons, so "X:123"
                    // gives 123. A response with no colon or a non-numeric part throws, which is
                    // caught below and returns -1.
                    status = int.Parse(strResponse.Split(':')[1]);
                }
                else
                {
                    LastError = strResponse;
                    status = -1;
                }
            }
            catch (Exception ex)
            {
                LastError = "An error occurred trying to connect with the code generation endpoint: " + ex.Message;
                status = -1;
            }

            return status;
        }
    }
}
