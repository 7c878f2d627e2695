using System;
using UnityEngine;
using System.Net;
using System.Collections;
using System.Collections.Generic;
using IxlaVelMiniJSON;
using JsonServiceParser;

namespace IxlaVel.Gaming.Engine
{
	/// <summary>
	/// Blocking wrappers for the account web service. Each call fills a static GET URL template,
	/// reads the reply and returns its numeric code.
	/// </summary>
	public abstract class _WebServiceManagerBase : MonoBehaviour {
		
		#region Variable
		
		/// <summary>
		/// The templates are built in Start, so the static API calls depend on this component
		/// having started.
		/// </summary>
		private static string curPlatform = string.Empty;
		
		private static string userExists = string.Empty, userVerification = string.Empty;
		
		private static string resendVerificationLink = string.Empty;
		
		private static string userLogin = string.Empty;
		
		private static string userRegistration = string.Empty;
		
		private static string userUpdateProfile = string.Empty;
		
		private static string userForgetPassword = string.Empty;
		
		private static string userChangePassword = string.Empty;
		
		private static string userDeviceDetail = string.Empty;
		
		private static string countryAndIpDetail = string.Empty;
		
		private static string getURL = string.Empty;
		
		private static string getPurchaseVerification = string.Empty;
		
		public WebServiceMode Service = WebServiceMode.Development;
		
		public string ServiceKey = string.Empty;
		
		private string serviceBaseURL = string.Empty;

		#endregion // Variable
		
		#region // Basic

		/// <summary>
		/// Start this instance.
		/// </summary>
		private void Start()
		{
			// Any other mode leaves the base URL empty, and every template then holds only its
			// query part.
			if (Service == WebServiceMode.Development )
			{
				serviceBaseURL = "http://dev.gameservice.example/webservices/api.php";
			} else if (Service == WebServiceMode.Live)
			{
				serviceBaseURL = "http://api.gameservice.example/api.php";
			}
			
			/// Exists: GET	EMailID
			userExists = serviceBaseURL + "?Key=" + ServiceKey + "&Action={0}&EmailID={1}";
			
			/// Verifications: GET 	USER_VERIFICATION	EMailID
			userVerification = serviceBaseURL + "?Key=" + ServiceKey + "&Action={0}&EmailID={1}";
			
			/// Verifications: GET 	USER_VERIFICATION	EMailID
			userVerification = serviceBaseURL + "?Key=" + ServiceKey + "&Action={0}&EmailID={1}";

			/// Resend Verification: GET 	RESEND_VERIFICATION	EMailID
			resendVerificationLink = serviceBaseURL + "?Key=" + ServiceKey + "&Action={0}&EmailID={1}";

			/// Login: GET 	AUTHENTICATION EMailID Passcode
			userLogin = serviceBaseURL + "?Key=" + ServiceKey + "&Action={0}&EmailID={1}&Passcode={2}";

			/// Registration: GET	REGISTRATION EMailID Passcode Firstname Lastname ProfileType
			userRegistration = serviceBaseURL + "?Key=" + ServiceKey + "&Action={0}&EmailID={1}&Passcode={2}&Firstname={3}&Lastname={4}&ProfileType={5}";

			/// User Profile Update : GET 	PROFILE_UPDATE EMailID Firstname Lastname UserID
			userUpdateProfile = serviceBaseURL + "?Key=" + ServiceKey + "&Action={0}&EmailID={1}&Firstname={2}&Lastname={3}&UserID={4}";

			/// Forget Password : GET 	FORGOT_PASSWORD EMailID
			userForgetPassword = serviceBaseURL + "?Key=" + ServiceKey + "&Action={0}&EmailID={1}";

			/// Change Password : GET 	CHANGE_PASSWORD EMailID Current New UserID
			userChangePassword = serviceBaseURL + "?Key=" + ServiceKey + "&Action={0}&EmailID={1}&Current={2}&New={3}&UserID={4}";

			// The placeholder order here must match the argument order in RegisterDevice:
			// language, country, UDID, platform, game, MAC, IP.
			userDeviceDetail = serviceBaseURL + "?Key=" + ServiceKey + "&Action={0}&EmailID={1}&Language={2}&Country={3}&UDID={4}&Platform={5}&GameID={6}&MacAddress={7}&IP={8}";

			// This template has only the action placeholder; the request sends no user data.
			countryAndIpDetail = serviceBaseURL + "?Key=" + ServiceKey + "&Action={0}";

			/// Purchase Verification : GET 	VERIFYRECEIPT receiptdata
			getPurchaseVerification = serviceBaseURL+"?Key="+ ServiceKey+"&Action={0}&receiptdata={1}" ;


			// The platform is fixed, and RegisterDevice sends it in the Platform field.
			curPlatform = "Android";
			
		}
		
		#endregion // Basic
		#region // API Method
		
		/// <summary>
		/// return -1 if any error occurs
		/// Return Codes
		/// 270 :E-Mail Sent
		/// 250 :E-Mail Already Exists
		/// 261 :E-Mail does not Exist
		/// 205 password mail has not been sent (means invalid mail).
		/// </summary>
		/// <param name="eMail">E mail.</param>
		public static int IsUserExists (string eMail)
		{
			// -1 is returned when the reply has neither "code" nor "message".
			int resultCode = -1;
			
			// Escaped so characters such as '+' and '@' survive in the query string.
			eMail = WWW.EscapeURL (eMail);
			
			getURL = string.Format (userExists, "check_user" , eMail);
			
			MyDebug.Log("WebServiceManager::IsUserExists => URL: " + getURL);
			
			var _serviceResult = ServiceResult.GetData(getURL) ;
			
			if (_serviceResult.ContainsKey("code")) {
				// int.Parse throws if the field is not a plain integer, and the caller then gets
				// the exception rather than -1.
				resultCode = int.Parse (_serviceResult ["code"]);
			}
			else if(_serviceResult.ContainsKey("message")){
				resultCode = int.Parse (_serviceResult ["message"]);
				
			}
			
			// getURL is shared static state and is cleared after every call.
			getURL = string.Empty ;
			
			return resultCode ;
		}
		
		/// <summary>
		/// return -1 if any error occurs.
		/// Return Codes
		/// 260 :Account Already Validated
		/// 261: E-Mail Not Found
		/// 205 password mail has not been sent
		/// </summary>
			public static int IsUserVerified (string eMail, ref IDictionary<string, string> result)
			{
				int resultCode = -1;

				eMail = WWW.EscapeURL (eMail);

				getURL = string.Format (userVerification, "user_verification" , eMail);

				MyDebug.Log("WebServiceManager::IsUserVerified => URL: " + getURL);

				var _serviceResult = ServiceResult.GetData(getURL) ;
			
				if (_serviceResult.ContainsKey("code")) {
					resultCode = int.Parse (_serviceResult ["code"]);

				}
				else if(_serviceResult.ContainsKey("message")){
					resultCode = int.Parse (_serviceResult ["message"]);

				}

				// The raw reply is handed back so callers can read fields besides the code.
				result = _serviceResult ;

				getURL = string.Empty ;
				
				return resultCode ;
			}
			
			/// <summary>
			/// return -1 if any error occurs.
			/// Return Code
			/// 270 :E-Mail Sent
			/// 261 :E-Mail does not Exist.
			/// 250 :Account Already Validated.
			/// 205 password mail has not been sent
			/// </summary>
			public static int ResendVerification (string eMail)
			{
				int resultCode = -1;
				
				eMail = WWW.EscapeURL (eMail);
				
				getURL = string.Format (resendVerificationLink, "resend_verifcation" , eMail);

				MyDebug.Log("WebServiceManager::ResendVerification => URL: " + getURL);

				var _serviceResult = ServiceResult.GetData(getURL) ;

				if (_serviceResult.ContainsKey("code")) {
					resultCode = int.Parse (_serviceResult ["code"]);
					
				}
				else if(_serviceResult.ContainsKey("message")){
					resultCode = int.Parse (_serviceResult ["message"]);
				}
				
				getURL = string.Empty ;
				
				return resultCode ;
			}
			
			/// <summary>
			/// return -1 if any error occurs.
			/// Return Code
			/// 200 Success
			/// 260 :Account Not Validated
			/// 201 :Invalid Contact
			/// 202 :Incorrect Passcode
			/// 205 password mail has not been sent
			/// </summary>
			public static int LoginUser (string eMail, string password, ref IDictionary<string, string> result)
			{
				int resultCode = -1;

				eMail = WWW.EscapeURL (eMail);
				
				// Hashed the same way as in CreateProfile and ChangePassword, so the same password
				// always gives the same digest.
				password = Encryption.PHPMd5Sum (password);

				getURL = string.Format (userLogin, "authentication" , eMail , password);

				// The log rebuilds the URL with "****" so the password digest is never written to
				// the log.
				MyDebug.Log("WebServiceManager::LoginUser => URL: " + string.Format (userLogin, "authentication" , eMail , "****"));

				var _serviceResult = ServiceResult.GetData(getURL) ;

				// Assigned before the code is read, so the caller sees the reply whatever the
				// outcome.
				result = _serviceResult ;
				
				if (_serviceResult.ContainsKey("code")) {
					resultCode = int.Parse (_serviceResult ["code"]);
				}
				else if(_serviceResult.ContainsKey("UserID")){
					// A reply that has UserID but no code counts as a successful login and maps to
					// 100.
					resultCode = 100 ;
				}

				getURL = string.Empty ;

				return resultCode ;
			}
			
			/// <summary>
			/// return -1 if any error occurs.
			/// Return Code
			/// 100,200 :Success
			/// 250 Email already Exists
			/// 205 password mail has not been sent
			/// </summary>
			public static int CreateProfile (string firstName, string lastName, string eMail, string password, string profileType)
			{
				int resultCode = -1;
							
				firstName = WWW.EscapeURL(firstName);
				
				lastName = WWW.EscapeURL(lastName);
				
				eMail = WWW.EscapeURL(eMail);
				
				// The hex digest needs no escaping because it contains only 0-9 and a-f.
				password = Encryption.PHPMd5Sum (password) ;
				
				profileType = WWW.EscapeURL (profileType);
				
				getURL = string.Format (userRegistration , "registration" , eMail , password , firstName , lastName , profileType);
				
				// Logged with the password masked, as in LoginUser.
				MyDebug.Log("WebServiceManager::CreateProfile => URL: " + string.Format (userRegistration , "registration" , eMail , "****" , firstName , lastName , profileType));
				
				var _serviceResult = ServiceResult.GetData(getURL) ;
				
				if (_serviceResult.ContainsKey("code")) {
					resultCode = int.Parse (_serviceResult ["code"]);
				}
				else if(_serviceResult.ContainsKey("message")){
					resultCode = int.Parse (_serviceResult ["message"]);
				}

				getURL = string.Empty ;

				return resultCode;
			}
			
			/// <summary>
			/// return -1 if any error occurs.
			/// Return Code
			/// 223 Profile Updated
			/// 222 Profile Didn't Update
			/// 205 password mail has not been sent
			/// </summary>
			public static int UpdateProfile (string firstName, string lastName, string eMail, string userID)
			{
				int resultCode = -1;
							
				firstName =  WWW.EscapeURL(firstName);
				
				lastName = WWW.EscapeURL(lastName);
				
				eMail = WWW.EscapeURL(eMail);
				
				userID = WWW.EscapeURL (userID);

				getURL = string.Format (userUpdateProfile , "profile_update" , eMail , firstName , lastName , userID);

				MyDebug.Log("WebServiceManager::UpdateProfile => URL: " + getURL);

				var _serviceResult = ServiceResult.GetData(getURL) ;
				
				if (_serviceResult.ContainsKey("code")) {
					resultCode = int.Parse (_serviceResult ["code"]);
				}
				else if(_serviceResult.ContainsKey("message")){
					resultCode = int.Parse (_serviceResult ["message"]);
				}
				
				getURL = string.Empty ;

				return resultCode;
			}
			
			/// <summary>
			/// return -1 if any error occurs.
			/// Return Code
			/// 100/270 :E Mail Sent
			/// 276 No Data Found
			/// 205 password mail has not been sent
			/// </summary>
			public static int ForgetPassword (string eMail)
			{
				int resultCode = -1;

				eMail = WWW.EscapeURL (eMail);
				
				getURL = string.Format (userForgetPassword , "forgot_password" , eMail);

				MyDebug.Log("WebServiceManager::ForgetPassword => URL: " + getURL);

				var _serviceResult = ServiceResult.GetData(getURL) ;
				
				if (_serviceResult.ContainsKey("code")) {
					resultCode = int.Parse (_serviceResult ["code"]);
				}
				else if(_serviceResult.ContainsKey("message")){
					resultCode = int.Parse (_serviceResult ["message"]);
				}
				
				getURL = string.Empty ;
				
				return resultCode ;
			}
			
			/// <summary>
			/// return -1 if any error occurs.
			/// Return Code
			/// 100/271 :E Mail Sent
			/// 276 User Not Found
			/// 201 :Invalid Password
			/// 205 password mail has not been sent
			/// </summary>
			public static int ChangePassword (string eMail, string oldPassword, string newPassword, string userID)
			{
				int resultCode = -1;

				eMail = WWW.EscapeURL (eMail);
				
				// Both passwords are hashed with the same digest used at login.
				oldPassword = Encryption.PHPMd5Sum (oldPassword) ;
				
				newPassword = Encryption.PHPMd5Sum (newPassword) ;
				
				userID = WWW.EscapeURL (userID);

				getURL = string.Format (userChangePassword, "change_password" , eMail , oldPassword , newPassword , userID);

				// Both password digests are masked in the log.
				MyDebug.Log("WebServiceManager::ChangePassword => URL: " + string.Format (userChangePassword, "change_password" , eMail , "****" , "****" , userID));

				var _serviceResult = ServiceResult.GetData(getURL) ;
				
				if (_serviceResult.ContainsKey("code")) {
					resultCode = int.Parse (_serviceResult ["code"]);
				}
				else if(_serviceResult.ContainsKey("message")){
					resultCode = int.Parse (_serviceResult ["message"]);
				}
				
				getURL = string.Empty ;

				return resultCode ;
			}


			/// <summary>
			/// return -1 if any error occurs.
			/// Return Code
			/// 100 :Success
			/// 201 :Any Mandetory field empty
			/// 205 password mail has not been sent
			/// </summary>
			public static int RegisterDevice (string email , string gameID, string uniqueID , string mac , string ip , string country , string language)
			{
				int resultCode = -1;
				
				IDictionary<string, string> _serviceResult;

				// Every value is escaped, including the fixed platform name.
				string platform = WWW.EscapeURL(curPlatform);

				email = WWW.EscapeURL(email);

				gameID = WWW.EscapeURL (gameID);

				uniqueID = WWW.EscapeURL (uniqueID);

				mac = WWW.EscapeURL (mac);
				
				ip = WWW.EscapeURL (ip);
				
				country = WWW.EscapeURL (country);
				
				language = WWW.EscapeURL (language);

				// The arguments follow the template's placeholder order, which differs from this
				// method's parameter order.
				getURL = string.Format (userDeviceDetail, "device_details" , email , language, country ,uniqueID, platform, gameID, mac, ip);

				_serviceResult = ServiceResult.GetData(getURL) ;
				
				MyDebug.Log("WebServiceManager::RegisterDevice => URL: " + getURL);

				if (_serviceResult.ContainsKey("code")) {
					resultCode = int.Parse (_serviceResult ["code"]);
				}
				else if(_serviceResult.ContainsKey("message")){
					resultCode = int.Parse (_serviceResult ["message"]);
				}

				getURL = string.Empty ;
				
				return resultCode ;
			}
		
		public static Dictionary<string,string> PurchaseVerification(string receipt){

			getURL = string.Format (getPurchaseVerification, "verifyreceipt" ,receipt );
			 var _serviceResult = ServiceResult.GetData(getURL) ;
			
			MyDebug.Log("URL: " + getURL);
			
			getURL = string.Empty;
			
			Prime31.Utils.logObject(_serviceResult as Dictionary<string,string>);
			// The 'as' cast yields null whenever the service result is not a
			// Dictionary<string,string>.
			return _serviceResult as Dictionary<string,string> ;

		}

		#endregion // Api Method
		
		/// <summary>
		/// Gets the ipaddress from the URL
		/// </summary>
		/// <returns>The ipaddress from U.</returns>
		/// <param name="url">URL.</param>
		/// <param name="key">Key.</param>
		public static string IPAddressFromURL (string url, string key)
		{
			string returnValue = string.Empty;
		
			using WebClient webClient = new WebClient ();

			MyDebug.Log("WebServiceManager::IPAddressFromURL => URL: " + url);

			// DownloadString blocks the calling thread until the reply arrives and throws
			// WebException on failure.
			string result = webClient.DownloadString (url);
			
			IDictionary dict = (IDictionary)Json.Deserialize (result);
			
			// "ip" reads the reply's "query" field and "country" reads "country". Any other key or
			// a missing field returns an empty string.
			if(key == "ip")
			{
				if (dict.Contains ("query"))
				{
					returnValue = dict["query"].ToString();
				}
			}
			else if(key == "country")
			{
				if (dict.Contains ("country"))
				{
					returnValue = dict["country"].ToString();
				}
			}
			
			return returnValue;
		}
		
		public static IDictionary GetCountryAndIPDetail ()
		{
			using WebClient webClient = new WebClient ();

			getURL = string.Format (countryAndIpDetail, "ip2details" );

			MyDebug.Log("WebServiceManager::GetCountryAndIPDetail => URL: " + getURL);

			string result = webClient.DownloadString(getURL);
			
			// The parsed reply is returned unchanged, and callers look up its fields themselves.
			IDictionary dict = (IDictionary)Json.Deserialize (result);

			getURL = string.Empty ;
			
			return dict;
		}
	}
}
