using System;


namespace CYSAREX.HttpDrive.Type
{
    /// <summary>
    /// Request body for exchanging an authorization code for tokens; lowercase property names match
    /// the form field names, so renaming them changes what is sent.
    /// </summary>
    public class OneDrivePostTokenInfoType
    {
        public string code { get; set; }//  Required. Value of the authorization code acquired in the initial request. 
        public string client_id { get; set; }//   Required. The application ID, provided by the Azure Portal on the application's home page. For more information, see Authentication prerequisites.
        public string redirect_uri { get; set; }//   Required. Specifies where the response was sent. Must exactly match one of the Redirect URIs for your app, as specified in the Azure Portal.
        public string grant_type { get; set; }//   Required. Must be set to authorization_code for the authorization code flow. For other flows, see Authentication Flows.
        /// <summary>
        /// Argument order differs from property order: client id, grant type, code, then redirect
        /// URI.
        /// </summary>
        public OneDrivePostTokenInfoType(string clientId, string grantType, string authCode, string redirectUri)
        {
            client_id = clientId;
            grant_type = grantType;
            code = authCode;
            redirect_uri = redirectUri;
        }
    }
    /// <summary>
    /// Token response shape; property names must match the JSON keys, since Newtonsoft.Json binds
    /// by name and leaves unmatched members at their defaults.
    /// </summary>
    public class OneDriveTokenJsonDataType
    {
        public string token_type { get; set; }//   A token type name, always Bearer
        public string scope { get; set; }// (optional) The requested OneDrive permission scope(s), separated by a single space. Minimum scope requirement is user.read
        /// <summary>
        /// Seconds until the access token expires, for example 3600 means one hour after it was
        /// issued.
        /// </summary>
        public int expires_in { get; set; }//    The amount of time that the access token remains valid, in seconds(3600)
        public int ext_expires_in { get; set; }//(optional) No info in document
        public string access_token { get; set; }//    The access token must be URL-encoded when it is passed as a query string parameter and can be used to authenticate a request. Your app can use the token to sign a request with the OneDrive API
        public string refresh_token { get; set; }//    A token that can be used to request new access tokens. Used to support long-lived sessions. Do not send this over insecure channels (email, unsecure Web page).
    }
}
