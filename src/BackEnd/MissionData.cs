/*
 * Describes a mission by its id, stage and difficulty, and holds its level configuration both by
 * name and as an object.
 */
using System;
using System.Diagnostics.CodeAnalysis;

using UnityEngine;

using IxroMex.Config;


namespace IxroMex.BackEnd
{
    [Serializable]
    public class MissionData
    {
        public int id;
        public Stage stage;
        public MissionDifficulty difficulty;
        public string levelConfigName;
        public LevelConfig levelConfig;
    }
}
