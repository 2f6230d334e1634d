/*
 * Shared base for brainCloud requests. A caller sets optional success and failure callbacks
 * through the chaining setters, then calls Execute, which each subclass implements by issuing a
 * service call wired to OnApiSuccess and OnApiFailure. On success the JSON reply is parsed and its
 * "data" member is handed on. An ApiException thrown while parsing or handling the reply is turned
 * into a failure call instead.
 */
using System;
using LitJson;
using UnityEngine;
using UnityEngine.Events;
using IxroMex.Utils;

namespace IxroMex.BackEnd.BrainCloud
{
    public abstract class BCApiBase
    {
        public class ApiException : Exception
        {
            /// <summary>
            /// Reason code passed to the failure callback when this exception is caught in
            /// OnApiSuccess.
            /// </summary>
            public int reasonCode;

            public ApiException(int reason, string messsage) : base(messsage)
            {
                reasonCode = reason;
            }
        }

        public PlayerProfile.SocialNetwork network { get; protected set; }
        public string externalId { get; protected set; }

        protected string apiName;
        protected UnityAction<JsonData> onSuccess;
        protected UnityAction<int, string> onFailure;

        public abstract void Execute();

        public BCApiBase(string name)
        {
            apiName = name;
        }

        public void InvokeFailureCallback(int code, string error)
        {
            if (onFailure != null)
                onFailure(code, error);
        }

        /// <summary>
        /// Returns this so calls can be chained, e.g.
        /// request.SetSuccessCallback(a).SetFailureCallback(b).Execute().
        /// </summary>
        public BCApiBase SetSuccessCallback(UnityAction<JsonData> callback)
        {
            onSuccess = callback;
            return this;
        }

        public BCApiBase SetFailureCallback(UnityAction<int, string> callback)
        {
            onFailure = callback;
            return this;
        }

        protected void OnApiSuccess(string json, object cbObject)
        {
            Debug.Log(apiName + " Success: " + json);
            try
            {
                OnSuccess(ParseResponse(json));
            }
            catch (ApiException exception)
            {
                // Only ApiException is caught here; any other exception from parsing or from the
                // success callback propagates out of this handler.
                OnFailure(exception.reasonCode, exception.Message);
            }
        }

        protected void OnApiFailure(int statusCode, int reasonCode,
            string statusMessage, object cbObject)
        {
            Debug.Log(apiName + " Failure #" + reasonCode + ": " + statusMessage);
            OnFailure(reasonCode, statusMessage);
        }

        /// <summary>
        /// Subclasses may override this to check the reply and throw ApiException to report a
        /// failure; the default returns the "data" member, so {"data":{"x":1}} yields {"x":1}.
        /// </summary>
        protected virtual JsonData ParseResponse(string json)
        {
            JsonData jsonData = JsonMapper.ToObject(json);
            return JsonHelper.ValueAsJson(jsonData, "data");
        }

        protected void OnSuccess(JsonData jsonData)
        {
            if (onSuccess != null)
            {
                onSuccess(jsonData);
            }
        }

        protected void OnFailure(int reasonCode, string statusMessage)
        {
            if (onFailure != null)
            {
                onFailure(reasonCode, statusMessage);
            }
        }
    }
}
