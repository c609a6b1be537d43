/*
 * Registration response with a connection id and a subscriber list. WebClient resolves to the DTO
 * class because the enclosing namespace takes precedence.
 */
using Calabash.Protocol;
using System;
using System.Collections.Generic;
using ViewMiddleware.Domain;

namespace ViewMiddleware.DTO
{
    public class RegisterResp : PeldaTorRespMessage
    {
        public String connectId;
        public List<WebClient> subscriberList;
    }
}
