// Stand-in for the outside registration controller: its status event exists for subscribers, and nothing here raises it (no registration is ever reported).
using CommonRegister.ViewModels;
using DllWrapper.Register;

namespace DuplicateCommon.Tool
{
    public class RegController
    {
        public delegate void RegisterStatusShowEventHandler(RegisterResult result, RegisterInfoModel info);

        public static readonly RegController s_Instance = new RegController();

        public event RegisterStatusShowEventHandler m_registerStatusShowEvent;
    }
}
