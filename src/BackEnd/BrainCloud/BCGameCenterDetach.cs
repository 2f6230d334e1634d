/*
 * Detaches the Game Center identity from the current brainCloud player. Execute asks
 * GameCenterAction for the user id and then calls DetachGameCenterIdentity with it. A Game Center
 * error goes to the failure callback with code -1.
 */
using UnityEngine;
using UnityEngine.Events;
using BrainCloud;

namespace IxroMex.BackEnd.BrainCloud
{
    public class BCGameCenterDetach : BCApiBase
    {
        public BCGameCenterDetach() : base("DetachGameCenterIdentity")
        {}

        public override void Execute()
        {
            Debug.Log("Login BrainCloud with GameCenter...");
            new GameCenterAction(
                (string userId) => {
                    BrainCloudWrapper.Client.IdentityService.DetachGameCenterIdentity(
                        userId, false, OnApiSuccess, OnApiFailure);
                },
                (string error) => {
                    OnFailure(-1, error);
                }
            );
        }
    }
}
