// Stand-in for PaperPlaneTools' Alert: a title, a message and up to three buttons, shown through the adapter set with SetAdapter.
using System;

namespace PaperPlaneTools
{
    public class Alert
    {
        private IAlertPlatformAdapter adapter;

        public Alert(string title, string message)
        {
            Title = title;
            Message = message;
        }

        public string Title { get; private set; }

        public string Message { get; private set; }

        public AlertButton PositiveButton { get; private set; }

        public AlertButton NeutralButton { get; private set; }

        public AlertButton NegativeButton { get; private set; }

        public Alert SetPositiveButton(string title, Action handler = null)
        {
            PositiveButton = new AlertButton(title, handler);
            return this;
        }

        public Alert SetNeutralButton(string title, Action handler = null)
        {
            NeutralButton = new AlertButton(title, handler);
            return this;
        }

        public Alert SetNegativeButton(string title, Action handler = null)
        {
            NegativeButton = new AlertButton(title, handler);
            return this;
        }

        public Alert SetAdapter(IAlertPlatformAdapter adapter)
        {
            this.adapter = adapter;
            return this;
        }

        /// <summary>Hands the alert to its adapter; with no adapter set there is nothing to show it on.</summary>
        public void Show()
        {
            if (adapter != null)
            {
                adapter.Show(this);
            }
        }
    }

    public class AlertButton
    {
        public AlertButton(string title, Action handler)
        {
            Title = title;
            Handler = handler;
        }

        public string Title { get; private set; }

        public Action Handler { get; private set; }
    }

    public interface IAlertPlatformAdapter
    {
        void Show(Alert alert);
    }
}
