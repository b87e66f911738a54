/*
 * Requests an access token from the backend "token" resource, sending the credentials and culture
 * as a password-grant form body and recording call statistics through ApiClient.
 */
using Dalvato.Go.Backend.Shared;
using RestSharp;
using System;
using System.Diagnostics;


namespace Dalvato.Go.Ews.Helpers
{
    public class TokenManager
    {
        public static RestResponse GetToken(string userName, string password, string defaultCulture)
        {
            Stopwatch stopwatch = ApiClient.InitStats();
            var grant_type = "password";
            // Null inputs become empty values, and escaping keeps characters such as & and = from
            // splitting the form fields.
            var Username = Uri.EscapeDataString(userName ?? "");
            var Password = Uri.EscapeDataString(password ?? "");
            var culture = Uri.EscapeDataString(defaultCulture ?? "");
            var request = new RestRequest("token", Method.Get);

            request.AddHeader("content-type", "application/x-www-form-urlencoded");
            request.AddParameter("application/x-www-form-urlencoded", "grant_type=" + grant_type + "&Username=" + Username + "&Password=" + Password + "&culture=" + culture, ParameterType.RequestBody);
            RestResponse response = ApiClient.RawRequest(request, true);
            ApiClient.CollectStats(stopwatch, request, response);
            return response;
        }

    }

}
