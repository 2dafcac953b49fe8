using System;
using System.Threading;

namespace FSx4xx_MV_Calculations_UIP.Control
{
    /// <summary>
    /// Raises Idled once the text boxes have been quiet for idleMs: each TextChanged starts the
    /// wait again. Idled is raised on a timer thread.
    /// </summary>
    public class TextBoxControlAssistant
    {
        private readonly int _IdleMs;
        private readonly Timer _Timer;

        public event EventHandler Idled;

        public TextBoxControlAssistant(int idleMs)
        {
            _IdleMs = idleMs;
            _Timer = new Timer(OnIdle, null, Timeout.Infinite, Timeout.Infinite);
        }

        public void TextChanged()
        {
            _Timer.Change(_IdleMs, Timeout.Infinite);
        }

        private void OnIdle(object state)
        {
            EventHandler idled = Idled;
            if (null != idled)
            {
                idled(this, EventArgs.Empty);
            }
        }
    }
}
