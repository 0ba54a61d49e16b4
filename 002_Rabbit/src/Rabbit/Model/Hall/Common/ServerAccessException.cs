/*
 * Exception that carries an Access object, which handlers read through GetAccess; no message is
 * set.
 */
using System;

namespace Rabbit.Model.Hall.Common
{
    public class ServerAccessException : Exception
    {
        private readonly Access _access;
        
        public ServerAccessException(Access access)
        {
            _access = access;
        }

        public Access GetAccess()
        {
            return _access;
        }
    }
}
