// STAND-IN FOR THE FDI HOST, NOT THE REAL HOST.
// A plain IFrame whose FrameUi.ShowMessageBox writes the message to the console instead of
// showing a window and answers at once.
using System;
using System.Windows;
using Fdi.Frame;

namespace Fdi.StandIn
{
    /// <summary>
    /// Stand-in for the FDI host's frame (not the real host).
    /// </summary>
    public class StandInFrame : IFrame, IFrameUi
    {
        private readonly object _Sync = new object();
        private MessageBoxResult _Answer = MessageBoxResult.None;

        public IFrameUi FrameUi
        {
            get { return this; }
        }

        /// <summary>
        /// What ShowMessageBox answers. None (the default) means the first button: OK for OK and
        /// OKCancel, Yes for YesNo and YesNoCancel.
        /// </summary>
        public MessageBoxResult Answer
        {
            get
            {
                lock (_Sync)
                {
                    return _Answer;
                }
            }
            set
            {
                lock (_Sync)
                {
                    _Answer = value;
                }
            }
        }

        public MessageBoxResult ShowMessageBox(string message, string caption, MessageBoxButton button, MessageBoxImage image)
        {
            MessageBoxResult answer = Answer;
            if (answer == MessageBoxResult.None)
            {
                answer = (button == MessageBoxButton.YesNo || button == MessageBoxButton.YesNoCancel)
                    ? MessageBoxResult.Yes
                    : MessageBoxResult.OK;
            }
            Console.WriteLine("StandInFrame message box [" + image + "] " + caption + ": " + message + " -> " + answer);
            return answer;
        }
    }
}
