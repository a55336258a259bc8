/*
 * Gathers repaint requests for a wrapped control into one dirty rectangle and flushes them with a
 * single Invalidate and Update when Update is called. DoDragDrop passes straight through.
 */
using System.Drawing;
using System.Windows.Forms;

namespace SolsaVio.DefaultEx {
    class TabHeaderCanvas {
        Control _control;

        Rectangle _invalidatedRect;
        bool _invalidated;

        public TabHeaderCanvas(Control control) {
            _control = control;
        }

        /// <summary>
        /// Marks the whole control as dirty. Later object requests union into this rectangle, so it
        /// stays full size.
        /// </summary>
        public void Invalidate() {
            _invalidated = true;

            _invalidatedRect = new Rectangle(0, 0, _control.Width, _control.Height);
        }

        public void Invalidate(UIObject obj) {
            Invalidate(obj, obj.Rectangle);
        }

        /// <summary>
        /// Hidden objects, and objects with a width or height below 1, add nothing. The first
        /// request sets the rectangle and later ones grow it by union: (0,0,10,10) then (20,0,5,5)
        /// gives (0,0,25,10).
        /// </summary>
        public void Invalidate(UIObject obj, Rectangle rect) {
            if (! obj.IsVisible || obj.Width < 1 || obj.Height < 1) {
                return;
            }

            if (_invalidated) {
                _invalidatedRect = Rectangle.Union(_invalidatedRect, rect);
            } else {
                _invalidated = true;

                _invalidatedRect = rect;
            }
        }

        public void DoDragDrop(object data, DragDropEffects allowedEffects) {
            _control.DoDragDrop(data, allowedEffects);
        }

        /// <summary>
        /// The flag is cleared before flushing, so requests made during the repaint start a fresh
        /// rectangle.
        /// </summary>
        public void Update() {
            if (! _invalidated) {
                return;
            }

            _invalidated = false;

            _control.Invalidate(_invalidatedRect);
            _control.Update();
        }
    }
}
