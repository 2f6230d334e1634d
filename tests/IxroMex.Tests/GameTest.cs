using System;
using System.IO;
using UnityEngine;

namespace IxroMex.Tests
{
    /// <summary>
    /// A job's test starts the game as the README's start does, through the example's own Boot, in a fresh save
    /// folder, and drives it with the typed commands.
    /// </summary>
    public abstract class GameTest : IDisposable
    {
        protected readonly string dataPath;

        protected GameTest()
        {
            dataPath = Path.Combine(Path.GetTempPath(), "IxroMex.Tests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dataPath);
            global::BrainCloud.BrainCloudServer.Reset();
            global::Store.AppStore.Approve = false;
            Example.Program.Boot(dataPath);
        }

        /// <summary>Runs the command lines and returns what they printed.</summary>
        protected string Run(params string[] lines)
        {
            StringWriter output = new StringWriter();
            foreach (string line in lines)
            {
                Example.Program.Execute(line, output);
            }
            return output.ToString();
        }

        /// <summary>What `show` prints now.</summary>
        protected string Screen()
        {
            return Run("show");
        }

        public void Dispose()
        {
            Host.Reset();
            Directory.Delete(dataPath, true);
        }
    }
}
