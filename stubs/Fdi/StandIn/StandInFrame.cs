// STAND-IN FOR THE FDI HOST, NOT THE REAL HOST.
// A plain IFrame whose FrameUi.ShowMessageBox writes the message to the console instead of
// showing a window, records it, and answers at once.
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
        private string _LastMessage;
        private string _LastCaption;
        private MessageBoxButton _LastButton;
        private MessageBoxImage _LastImage;
        private int _MessageCount;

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

        public string LastMessage
        {
            get
            {
                lock (_Sync)
                {
                    return _LastMessage;
                }
            }
        }

        public string LastCaption
        {
            get
            {
                lock (_Sync)
                {
                    return _LastCaption;
                }
            }
        }

        public MessageBoxButton LastButton
        {
            get
            {
                lock (_Sync)
                {
                    return _LastButton;
                }
            }
        }

        public MessageBoxImage LastImage
        {
            get
            {
                lock (_Sync)
                {
                    return _LastImage;
                }
            }
        }

        /// <summary>
        /// How many messages were shown.
        /// </summary>
        public int MessageCount
        {
            get
            {
                lock (_Sync)
                {
                    return _MessageCount;
                }
            }
        }

        public MessageBoxResult ShowMessageBox(string message, string caption, MessageBoxButton button, MessageBoxImage image)
        {
            MessageBoxResult answer;
            lock (_Sync)
            {
                _LastMessage = message;
                _LastCaption = caption;
                _LastButton = button;
                _LastImage = image;
                _MessageCount++;
                answer = _Answer;
            }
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
