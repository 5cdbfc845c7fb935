using System.ServiceProcess;

namespace Ups_Service
{
    // служба Windows: опрос ИБП и канал к агенту
    public class Service1 : ServiceBase
    {
        public const string Name = "Power_Agent_Service";

        public Service1()
        {
            ServiceName = Name;
            CanStop = true;
            // Without this flag OnPowerEvent is never called.
            CanHandlePowerEvent = true;
        }

        protected override void OnStart(string[] args)
        {
            MainThread.Init();
            MainThread.Start();
        }

        protected override void OnStop()
        {
            MainThread.Stop();
        }

        protected override bool OnPowerEvent(PowerBroadcastStatus powerStatus)
        {
            switch (powerStatus)
            {
                case PowerBroadcastStatus.Suspend:
                    MainThread.onPaused();
                    break;
                case PowerBroadcastStatus.ResumeSuspend:
                    MainThread.onResume();
                    break;
                // Windows always sends ResumeAutomatic on wake. ResumeSuspend follows only when a
                // user is present, so both may arrive for one resume.
                case PowerBroadcastStatus.ResumeAutomatic:
                    MainThread.onResumeReserve();
                    break;
            }
            // Returns true for every status, so a suspend request is never refused.
            return true;
        }
    }
}
