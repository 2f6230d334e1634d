/*
 * Base class for saved data. SetDirty marks changes, and Save calls DoSave only when the data is
 * dirty and Load has already run.
 */
namespace IxroMex.BackEnd
{
    public abstract class PersistentData
    {
        private bool isDirty;
        private bool liveData;

        protected PersistentData()
        {

        }

        public void Load()
        {
            DoLoad();
            liveData = true;
        }

        public void Save()
        {
            // If changes are marked before any Load, Save clears the flag without saving them.
            if (isDirty) {
                if (liveData) {
                    DoSave();
                }
                isDirty = false;
            }
        }

        public void SetDirty()
        {
            isDirty = true;
        }

        protected abstract void DoSave();

        protected abstract void DoLoad();

    }
}
