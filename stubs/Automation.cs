// Stand-in for the host's scripting support: the STA thread invoker and the automation flag.
using System;
using System.Windows.Forms;

namespace torneTec.Common.Automation
{
    /// <summary>
    /// Runs calls on the thread that created it, through a Windows Forms control made there.
    /// </summary>
    public class STAInvoker
    {
        public delegate T STACallWrapper<T>();
        public delegate void STACallWrapperVoid();

        private readonly Control m_Control = new Control();

        public STAInvoker()
        {
            m_Control.CreateControl();
        }

        public bool InvokeRequired { get { return m_Control.InvokeRequired; } }

        public T Call<T>(STACallWrapper<T> callWrapper)
        {
            return (T)m_Control.Invoke(callWrapper);
        }

        public void Call(STACallWrapperVoid callWrapper)
        {
            m_Control.Invoke(callWrapper);
        }
    }

    /// <summary>
    /// Marks, while it lives, that a script is calling.
    /// </summary>
    public sealed class AutomationFlag : IDisposable
    {
        private readonly bool m_Previous = IsAutomationCall;

        public AutomationFlag(bool isAutomationCall)
        {
            IsAutomationCall = isAutomationCall;
        }

        public static bool IsAutomationCall { get; private set; }

        public void Dispose()
        {
            IsAutomationCall = m_Previous;
        }
    }
}
