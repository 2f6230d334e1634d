/*
 * Builds a JSON parameter object for a named cloud script, runs it through the brainCloud script
 * service, and turns the reply into either the script's return value or an ApiException.
 * Parameters are added fluently. AddParamGroup and SwitchParamGroup move a cursor (currentParams)
 * to a nested object under scriptParams, so later AddParam calls land there until the cursor moves
 * again. Execute always serialises the whole root object, not just the current group.
 */
using System;
using System.Collections;
using UnityEngine;
using LitJson;
using BrainCloud;

namespace IxroMex.BackEnd.BrainCloud
{
	public class BCScriptRunner : BCApiBase
	{
		/// <summary>
		/// Root object sent as the script's parameters; it is not replaced after construction.
		/// </summary>
		protected JsonData scriptParams;
		/// <summary>
		/// Target of every AddParam call; it starts as the root itself, so params added before any
		/// group sit at the top level.
		/// </summary>
		protected JsonData currentParams;

		public BCScriptRunner(string scriptName) : base(scriptName)
		{
			scriptParams = new JsonData();
			currentParams = scriptParams;
		}

		public BCScriptRunner AddParamGroup(string group)
		{
			// A group added with an existing name replaces the old group with a fresh empty
			// object.
			currentParams = new JsonData();
			scriptParams[group] = currentParams;
			return this;
		}

		public BCScriptRunner SwitchParamGroup(string group)
		{
			// Only named groups can be selected; the root has no name, so there is no way back to
			// top-level params once a group is chosen.
			currentParams = scriptParams[group];
			return this;
		}

		public BCScriptRunner AddParam(string name, string value)
		{
			currentParams[name] = value;
			return this;
		}

		public BCScriptRunner AddParam(string name, int value)
		{
			currentParams[name] = value;
			return this;
		}

		public BCScriptRunner AddParam(string name, float value)
		{
			currentParams[name] = value;
			return this;
		}

		public BCScriptRunner AddParam(string name, bool value)
		{
			currentParams[name] = value;
			return this;
		}

		public BCScriptRunner AddParam(string name, ICollection value)
		{
			// The collection becomes a JSON array; null gives an empty array rather than no key,
			// e.g. AddParam("ids", null) sends "ids": [].
			JsonData paramList = new JsonData();
			paramList.SetJsonType(JsonType.Array);
			if (value != null)
			{
				foreach (object item in value)
				{
					paramList.Add(item);
				}
			}

			currentParams[name] = paramList;
			return this;
		}

		public override void Execute()
		{
			string jsonParams = scriptParams.ToJson();
			Debug.Log("BCScriptRunner " + apiName + ": " + jsonParams);
			BrainCloudWrapper.Client.ScriptService.RunScript(apiName, jsonParams, OnApiSuccess, OnApiFailure);
		}

		protected override JsonData ParseResponse(string json)
		{
			// The script result is nested under "response". When it is not an object or
			// "scriptSuccess" is missing, the whole response is treated as the error message.
			JsonData result = base.ParseResponse(json)["response"];
			if (result.IsObject && result.Keys.Contains("scriptSuccess"))
			{
				// e.g. {"scriptSuccess": false, "reasonCode": 7, "statusMessage": "x"} throws
				// ApiException(7, "x"), while a true flag returns whatever sits under
				// "scriptReturn".
				bool isSuccess = (bool)result["scriptSuccess"];
				if (isSuccess)
				{
					return result["scriptReturn"];
				}
				else
				{
					throw new ApiException((int)result["reasonCode"], (string)result["statusMessage"]);
				}
			}
			else
			{
				throw new ApiException(-1, (string)result);
			}
		}
	}
}
