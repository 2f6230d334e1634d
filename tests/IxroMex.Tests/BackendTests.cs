/*
 * Checks that a script run through BCScriptRunner is recorded by BrainCloudServer with its name
 * and parameters, and that its result reaches a callback only after one Host.Frame. The first test
 * queues a successful response and reads it back through GlobalConfig. The theory covers a refused
 * script, a reply that is a bare string, and an offline server, each of which must reach the
 * failure callback with the expected code and raise no exception.
 */
using BrainCloud;
using IxroMex.BackEnd;
using IxroMex.BackEnd.BrainCloud;
using LitJson;
using UnityEngine;
using Xunit;

namespace IxroMex.Tests
{
    public class BackendTests : EngineTest
    {
        [Fact]
        public void ScriptReturnReachesTheSuccessCallbackOneFrameLater()
        {
            BrainCloudServer.Queue("LoadConfig", "{\"status\":200,\"data\":{\"response\":{\"scriptSuccess\":true,\"scriptReturn\":{"
                + "\"a\":{\"name\":\"overheat_time\",\"value\":\"30\"},\"b\":{\"name\":\"login_reminder\",\"value\":\"soon\"}}}}}");
            GlobalConfig config = new GlobalConfig();
            bool failed = false;
            // AddParamGroup("player") opens a nested object, so the "name" after it lands at
            // sent["player"]["name"] while "version" stays at the top level, as the asserts below
            // read them.
            new BCScriptRunner("LoadConfig").AddParam("version", 2).AddParamGroup("player").AddParam("name", "Bo")
                .SetSuccessCallback(data => config.LoadFromJson(data))
                .SetFailureCallback((code, message) => failed = true)
                .Execute();

            BrainCloudCall call = BrainCloudServer.Calls[0];
            Assert.Equal("RunScript", call.operation);
            Assert.Equal("LoadConfig", call.parameters["scriptName"]);
            JsonData sent = JsonMapper.ToObject((string)call.parameters["jsonScriptData"]);
            Assert.Equal(2, (int)sent["version"]);
            Assert.Equal("Bo", (string)sent["player"]["name"]);
            // The callback has not run before the frame, so the config still gives the default 0.
            Assert.Equal(0, config.Get(GlobalConfig.VarName.overheat_time, 0));

            Host.Frame();
            Assert.False(failed);
            Assert.Empty(Host.Exceptions);
            Assert.Equal(30, config.Get(GlobalConfig.VarName.overheat_time, 0));
            Assert.Equal("soon", config.Get(GlobalConfig.VarName.login_reminder, ""));
            // The stored "soon" does not give an int here, so the default 7 comes back;
            // cooling_time was never sent and also falls back to its default.
            Assert.Equal(7, config.Get(GlobalConfig.VarName.login_reminder, 7));
            Assert.Equal(4, config.Get(GlobalConfig.VarName.cooling_time, 4));
            // Loading null keeps what was loaded before, so overheat_time stays 30.
            config.LoadFromJson(null);
            Assert.Equal(30, config.Get(GlobalConfig.VarName.overheat_time, 0));
        }

        /// <summary>
        /// A response whose body is a plain string gives code -1 with that string as the message.
        /// </summary>
        [Theory]
        [InlineData("{\"status\":200,\"data\":{\"response\":{\"scriptSuccess\":false,\"reasonCode\":40001,\"statusMessage\":\"No stock\"}}}", 40001, "No stock")]
        [InlineData("{\"status\":200,\"data\":{\"response\":\"Script crashed\"}}", -1, "Script crashed")]
        [InlineData(null, 90001, null)]
        public void ScriptFailuresReachTheFailureCallback(string response, int reasonCode, string message)
        {
            // With no response given, the server is put offline instead of queuing a reply, and
            // the expected code is 90001.
            if (response == null)
            {
                BrainCloudServer.Offline = true;
            }
            else
            {
                BrainCloudServer.Queue("SendItem", response);
            }
            bool succeeded = false;
            int code = 0;
            string text = null;
            new BCScriptRunner("SendItem")
                .SetSuccessCallback(data => succeeded = true)
                .SetFailureCallback((c, m) => { code = c; text = m; })
                .Execute();

            Host.Frame();
            Assert.Empty(Host.Exceptions);
            Assert.False(succeeded);
            Assert.Equal(reasonCode, code);
            // The offline case passes a null message, so only its code is compared.
            if (message != null)
            {
                Assert.Equal(message, text);
            }
        }
    }
}
