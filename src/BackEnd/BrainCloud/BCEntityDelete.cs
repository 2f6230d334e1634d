/*
 * Deletes the entity whose id is given at construction through the brainCloud entity service,
 * reporting through the base class callbacks.
 */
using BrainCloud;

namespace IxroMex.BackEnd.BrainCloud
{
    public class BCEntityDelete : BCApiBase
    {
        private string entityId;

        public BCEntityDelete(string entityId) : base("DeleteEntity")
        {
            this.entityId = entityId;
        }

        public override void Execute()
        {
            BrainCloudWrapper.Client.EntityService.DeleteEntity(entityId, -1, OnApiSuccess, OnApiFailure);
        }
    }
}
