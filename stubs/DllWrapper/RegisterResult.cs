// Stand-in for the outside registration library's result of a registration attempt; it carries nothing and reports no registration.
using System;

namespace DllWrapper.Register
{
    public class RegisterResult : EventArgs
    {
    }
}
