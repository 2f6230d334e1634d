/*
 * Identifies a dog by its id alone, for both Equals and GetHashCode. ToString joins id, breed and
 * name with pipes.
 */
using System;
using UnityEngine;

using IxroMex.Config;
using IxroMex.Utils;


namespace IxroMex.BackEnd
{
    [Serializable]
    public sealed class DogData
    {
        public string id;
        public DogBreed breed;
        public string name;
        public bool male;
        public bool isActive;

        public override bool Equals(object obj) {
            if (obj is DogData) {
                var dd = obj as DogData;
                return this.id == dd.id;
            }
            return false;
        }

        public override int GetHashCode()
        {
            return id.GetHashCode();
        }

        public override string ToString()
        {
            return id +"|"+breed+"|"+name;
        }

        /// <summary>
        /// Applies NormalizeId and then matches the result against DogBreed names, ignoring case.
        /// Enum.Parse throws if no name matches.
        /// </summary>
        public static DogBreed BreedFromString(string breed)
        {
            return (DogBreed) Enum.Parse(typeof(DogBreed), breed.NormalizeId(), true);
        }
    }
}
