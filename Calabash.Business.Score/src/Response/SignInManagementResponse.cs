/*
 * Reply to SignInManagementRequest under code 200002, carrying one SignInScoreManagement; its Type
 * equals ResponseConfig.SIGNIN_SCORE_MANAGEMENT_RESPONSE.
 */
using System;
using Calabash.Business.Score.Model;

namespace Calabash.Business.Score.Response
{
    public class SignInManagementResponse : ResponseMessageImp
    {
        public string Type
        {
            get { return "SignInScoreManagementResponse"; }
        }

        public SignInScoreManagement SignInScoreManagement { get; set; }
    }
}
