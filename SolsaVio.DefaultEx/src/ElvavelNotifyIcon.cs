/*
 * Wraps a WinForms NotifyIcon behind the INotifyIcon interface so callers can drive a tray icon
 * without using the concrete component. Every member except Name forwards straight to the one
 * NotifyIcon created in the constructor. The tray state therefore lives in that object and not in
 * the wrapper, while Name is held only by the wrapper. Event handlers are attached and detached
 * under a per-instance lock, but NotifyIcon still raises the events itself. Dispose releases the
 * wrapped icon, after which the forwarded members act on a disposed NotifyIcon.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;


namespace SolsaVio.DefaultEx {
    public class ElvavelNotifyIcon : INotifyIcon {
        /// <summary>
        /// Created once in either constructor and never reassigned, so every forwarded member acts
        /// on the same tray icon.
        /// </summary>
        private NotifyIcon _notifyIcon;
        /// <summary>
        /// Held only by the wrapper and never passed to the NotifyIcon, so it has no effect on what
        /// the tray shows.
        /// </summary>
        private string _name;
        /// <summary>
        /// Per-instance lock taken by each event add and remove accessor below, so concurrent
        /// subscribe and unsubscribe calls on one wrapper run one at a time.
        /// </summary>
        private object _synRoot = new object();

        public ElvavelNotifyIcon(string id) {
            _name = id;
            _notifyIcon = new NotifyIcon();
        }

        /// <summary>
        /// The NotifyIcon(IContainer) constructor adds the icon to container, so disposing that
        /// container also disposes the icon.
        /// </summary>
        public ElvavelNotifyIcon(string id, IContainer container) {
            _name = id;
            _notifyIcon = new NotifyIcon(container);
        }

        #region INotifyIcon Members

        public string Name {
            get => _name;
            set => _name = value;
        }

        public ToolTipIcon BalloonTipIcon {
            get => _notifyIcon.BalloonTipIcon;
            set => _notifyIcon.BalloonTipIcon = value;
        }

        public string BalloonTipText {
            get => _notifyIcon.BalloonTipText;
            set => _notifyIcon.BalloonTipText = value;
        }

        public string BalloonTipTitle {
            get => _notifyIcon.BalloonTipTitle;
            set => _notifyIcon.BalloonTipTitle = value;
        }

        public IContextMenu ContextMenu {
            // The getter yields null unless the menu attached to the NotifyIcon also implements
            // IContextMenu. The setter uses a direct cast, so a value that is not a
            // System.Windows.Forms.ContextMenu throws InvalidCastException. Null passes the cast
            // and clears the menu.
            get => _notifyIcon.ContextMenu as IContextMenu;
            set => _notifyIcon.ContextMenu = (System.Windows.Forms.ContextMenu)value;
        }

        public Icon Icon {
            get => _notifyIcon.Icon;
            set => _notifyIcon.Icon = value;
        }

        public object Tag {
            get => _notifyIcon.Tag;
            set => _notifyIcon.Tag = value;
        }

        /// <summary>
        /// This is the tooltip shown while the pointer rests on the tray icon.
        /// </summary>
        public string Text {
            get => _notifyIcon.Text;
            set => _notifyIcon.Text = value;
        }

        /// <summary>
        /// The icon appears in the notification area only while this is true and an Icon has been
        /// set.
        /// </summary>
        public bool Visible {
            get => _notifyIcon.Visible;
            set => _notifyIcon.Visible = value;
        }

        /// <summary>
        /// Each event accessor follows this pattern: the handler is added to or removed from the
        /// matching NotifyIcon event while _synRoot is held. Removing a handler that was never
        /// added leaves the invocation list unchanged.
        /// </summary>
        public event EventHandler BalloonTipClicked {
            add {
                lock (_synRoot) {
                    _notifyIcon.BalloonTipClicked += value;
                }
            }
            remove {
                lock (_synRoot) {
                    _notifyIcon.BalloonTipClicked -= value;
                }
            }
        }

        public event EventHandler BalloonTipClosed {
            add {
                lock (_synRoot) {
                    _notifyIcon.BalloonTipClosed += value;
                }
            }
            remove {
                lock (_synRoot) {
                    _notifyIcon.BalloonTipClosed -= value;
                }
            }
        }

        public event EventHandler BalloonTipShown {
            add {
                lock (_synRoot) {
                    _notifyIcon.BalloonTipShown += value;
                }
            }
            remove {
                lock (_synRoot) {
                    _notifyIcon.BalloonTipShown -= value;
                }
            }
        }

        public event EventHandler Click {
            add {
                lock (_synRoot) {
                    _notifyIcon.Click += value;
                }
            }
            remove {
                lock (_synRoot) {
                    _notifyIcon.Click -= value;
                }
            }
        }

        public event EventHandler DoubleClick {
            add {
                lock (_synRoot) {
                    _notifyIcon.DoubleClick += value;
                }
            }
            remove {
                lock (_synRoot) {
                    _notifyIcon.DoubleClick -= value;
                }
            }
        }

        /// <summary>
        /// The mouse events are typed as MouseEventHandler, so their handlers receive the button
        /// and position.
        /// </summary>
        public event MouseEventHandler MouseClick {
            add {
                lock (_synRoot) {
                    _notifyIcon.MouseClick += value;
                }
            }
            remove {
                lock (_synRoot) {
                    _notifyIcon.MouseClick -= value;
                }
            }
        }

        public event MouseEventHandler MouseDoubleClick {
            add {
                lock (_synRoot) {
                    _notifyIcon.MouseDoubleClick += value;
                }
            }
            remove {
                lock (_synRoot) {
                    _notifyIcon.MouseDoubleClick -= value;
                }
            }
        }

        public event MouseEventHandler MouseDown {
            add {
                lock (_synRoot) {
                    _notifyIcon.MouseDown += value;
                }
            }
            remove {
                lock (_synRoot) {
                    _notifyIcon.MouseDown -= value;
                }
            }
        }

        public event MouseEventHandler MouseMove {
            add {
                lock (_synRoot) {
                    _notifyIcon.MouseMove += value;
                }
            }
            remove {
                lock (_synRoot) {
                    _notifyIcon.MouseMove -= value;
                }
            }
        }

        public event MouseEventHandler MouseUp {
            add {
                lock (_synRoot) {
                    _notifyIcon.MouseUp += value;
                }
            }
            remove {
                lock (_synRoot) {
                    _notifyIcon.MouseUp -= value;
                }
            }
        }

        /// <summary>
        /// Shows a balloon built from the current BalloonTipText, BalloonTipTitle and
        /// BalloonTipIcon values, so set those first. The timeout is in milliseconds.
        /// </summary>
        public void ShowBalloonTip(int timeout) {
            _notifyIcon.ShowBalloonTip(timeout);
        }

        /// <summary>
        /// Takes the title, text and icon directly for this balloon instead of reading the
        /// BalloonTip* properties.
        /// </summary>
        public void ShowBalloonTip(int timeout, string tipTitle, string tipText, ToolTipIcon tipIcon) {
            _notifyIcon.ShowBalloonTip(timeout, tipTitle, tipText, tipIcon);
        }

        /// <summary>
        /// Disposes only the wrapped NotifyIcon, which takes it out of the tray. Name and the lock
        /// object are left as they are.
        /// </summary>
        public void Dispose() {
            _notifyIcon.Dispose();
        }

        #endregion
    }
}
