/*
 * A WebBrowser subclass that sends mouse-activation and left, right and middle button-down window
 * messages straight to the default window procedure, so the WebBrowser's own handling never sees
 * them. Every other message goes through the base class unchanged.
 */
using System;
using System.Windows.Forms;

namespace Browser
{
    class MouseSafeWebBrowser : WebBrowser
    {
        private const int WM_MOUSEACTIVATE = 0x21;
        private const int WM_LBUTTONDOWN = 0x201;
        private const int WM_RBUTTONDOWN = 0x204;
        private const int WM_MBUTTONDOWN = 0x207;

        public event EventHandler ContentChanged;

        public MouseSafeWebBrowser()
        {
        }

        /// <summary>
        /// Walks from this control up the Parent chain and overwrites the result at each
        /// ContainerControl it meets, so it returns the outermost ContainerControl ancestor, or
        /// null when there is none.
        /// </summary>
        private ContainerControl GetContainerControl()
        {
            ContainerControl ctl = null;
            for (Control ctlParent = this; ctlParent != null; ctlParent = ctlParent.Parent)
            {
                ContainerControl ctlContainer = ctlParent as ContainerControl;
                if (ctlContainer != null)
                    ctl = ctlContainer;
            }

            return ctl;
        }

        protected override void WndProc(ref Message m)
        {
            switch (m.Msg)
            {
                case WM_MOUSEACTIVATE:
                case WM_LBUTTONDOWN:
                case WM_RBUTTONDOWN:
                case WM_MBUTTONDOWN:
                    // DefWndProc bypasses base.WndProc for these four messages, and the return
                    // stops them from being handled a second time below.
                    DefWndProc(ref m);
                    return;
            }

            base.WndProc(ref m);
        }
    }
}
