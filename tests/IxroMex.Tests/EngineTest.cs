using System;
using System.IO;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace IxroMex.Tests
{
    /// <summary>
    /// Engine state is static: every test starts with a fresh frame loop, a fresh brainCloud
    /// stand-in and its own save folder.
    /// </summary>
    public abstract class EngineTest : IDisposable
    {
        private readonly string dataPath;

        protected EngineTest()
        {
            dataPath = Path.Combine(Path.GetTempPath(), "IxroMex.Tests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dataPath);
            Application.persistentDataPath = dataPath;
            Host.Reset();
            global::BrainCloud.BrainCloudServer.Reset();
        }

        public void Dispose()
        {
            Host.Reset();
            Directory.Delete(dataPath, true);
        }
    }
}
