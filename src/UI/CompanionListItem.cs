/*
 * Base for companion rows. A row is cloned from a prefab together with its DogData, and its Start
 * calls the virtual ShowDogData so subclasses can fill it in.
 */
using UnityEngine;
using UnityEngine.UI;
using IxroMex.BackEnd;
using Spine.Unity;

namespace IxroMex.UI
{
    public class CompanionListItem : MonoBehaviour
    {
        [SerializeField]
        protected DogData dogData;

        void Start ()
        {
            ShowDogData();
        }

        virtual protected void ShowDogData()
        {
        }

        public void Instantiate(DogData dogData, Transform parent)
        {
            // The data is stored on this component before cloning. dogData is serialized, so
            // Instantiate copies it into the clone, and the clone's Start then shows it.
            this.dogData = dogData;
            Instantiate(this, Vector3.zero, Quaternion.identity, parent);
        }
    }
}
