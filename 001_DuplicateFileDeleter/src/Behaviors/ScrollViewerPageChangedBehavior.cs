/*
 * Turns mouse-wheel notches at the end of a ScrollViewer's range into PageUp and PageDown events,
 * so a paged view can switch pages instead of scrolling further. On PreviewMouseWheel, when the
 * viewer is at the top (or left) edge and the wheel moves up, or at the bottom (or right) edge and
 * it moves down, it raises the matching event and pins the offset to that edge. An orientation
 * field picks the vertical axis (0) or the horizontal one (1); any other value turns no page. Both
 * events use hand-written accessors over private delegate fields, which the wheel handler invokes
 * directly.
 */
namespace DuplicateFileDeleter.Behaviors
{
    using System;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Interactivity;

    public class ScrollViewerPageChangedBehavior : Behavior<ScrollViewer>
    {
        #region Fields

        /// <summary>
        /// Opposite flags set on each page turn from the running wheel total, taken before the
        /// current notch is added.
        /// </summary>
        private bool _pendingUp;
        private bool _pendingDown;
        private int _pageIndex;
        /// <summary>
        /// Running sum of the wheel deltas, added at the end of each event; a notch is usually 120,
        /// so two downward notches give -240.
        /// </summary>
        private int _wheelDelta;
        /// <summary>
        /// Stamped on each wheel event over a scrollable viewer and compared with _lastScrollTime
        /// before any page turn.
        /// </summary>
        private DateTime _lastWheelTime;
        private DateTime _lastScrollTime;
        /// <summary>
        /// 0 selects the vertical axis and 1 the horizontal one in OnMouseWheel.
        /// </summary>
        private int _orientation;
        private EventHandler _pageUp;
        private EventHandler _pageDown;

        #endregion Fields

        #region Events

        public event EventHandler PageUp
        {
            add
            {
                // Adding the exact delegate already stored alone is ignored; once two or more
                // handlers are combined this check no longer matches.
                if (ReferenceEquals(_pageUp, value))
                {
                    return;
                }

                var current = _pageUp;
                EventHandler expected;
                // Builds the combined delegate from the value read and writes it only if the field
                // still holds that value; otherwise it retries with the value another thread
                // stored.
                do
                {
                    expected = current;
                    current = System.Threading.Interlocked.CompareExchange(ref _pageUp,
                        null == expected
                            ? value
                            : (EventHandler) Delegate.Combine(expected, value), current);
                } while (!ReferenceEquals(current, expected));
            }
            remove
            {
                // Removing from an empty list returns at once; Delegate.Remove leaves the list
                // unchanged when value is not in it.
                if (_pageUp == null)
                {
                    return;
                }

                var current = _pageUp;
                EventHandler expected;
                do
                {
                    expected = current;
                    // Same retry loop as add; removing the last handler stores null, so the null
                    // checks in OnMouseWheel then skip raising.
                    current = System.Threading.Interlocked.CompareExchange(ref _pageUp,
                        null != expected
                            ? (EventHandler) Delegate.Remove(expected, value)
                            : null, current);
                } while (!ReferenceEquals(current, expected));
            }
        }

        /// <summary>
        /// Mirrors PageUp over the _pageDown field.
        /// </summary>
        public event EventHandler PageDown
        {
            add
            {
                if (ReferenceEquals(_pageDown, value))
                {
                    return;
                }

                var current = _pageDown;
                EventHandler expected;
                do
                {
                    expected = current;
                    current = System.Threading.Interlocked.CompareExchange(ref _pageDown,
                        null == expected
                            ? value
                            : (EventHandler) Delegate.Combine(expected, value), current);
                } while (!ReferenceEquals(current, expected));
            }
            remove
            {
                if (_pageDown == null)
                {
                    return;
                }

                var current = _pageDown;
                EventHandler expected;
                do
                {
                    expected = current;
                    current = System.Threading.Interlocked.CompareExchange(ref _pageDown,
                        null != expected
                            ? (EventHandler) Delegate.Remove(expected, value)
                            : null, current);
                } while (!ReferenceEquals(current, expected));
            }
        }

        #endregion Events

        #region Methods

        protected override void OnAttached()
        {
            // The preview (tunnelling) event runs before the ScrollViewer scrolls itself, so the
            // edge check sees the offset from before this notch.
            AssociatedObject.PreviewMouseWheel += OnMouseWheel;
        }

        protected override void OnDetaching()
        {
            AssociatedObject.PreviewMouseWheel -= OnMouseWheel;
        }

        private void OnMouseWheel(object sender, MouseWheelEventArgs e)
        {
            // Runs in the preview, before the viewer's own wheel handler marks the event handled;
            // an outer viewer that already turned its page keeps the wheel.
            if (e.Handled)
            {
                return;
            }

            switch (_orientation)
            {
                case 0:
                {
                    // Content that fits (ScrollableHeight 0) has no edge to reach, so the wheel is
                    // left to normal handling.
                    if (!(AssociatedObject.ScrollableHeight <= 0))
                    {
                        var pageTurned = false;
                        _lastWheelTime = DateTime.Now;
                        // TotalMilliseconds is truncated toward zero by the cast, so the edge
                        // checks run only when the two times differ by at least one whole
                        // millisecond.
                        if (0 != (int) (_lastScrollTime - _lastWheelTime).TotalMilliseconds)
                        {
                            // Exact equality, so the offset must sit on the bottom edge; a
                            // negative Delta means the wheel turned down.
                            if (AssociatedObject.VerticalOffset.Equals(AssociatedObject.ScrollableHeight) &&
                                e.Delta < 0)
                            {
                                if (_pageDown != null)
                                {
                                    // Only a full notch of 120 or more turns the page; the smaller
                                    // deltas of high-resolution wheels do not.
                                    if (Math.Abs(e.Delta) >= 120)
                                    {
                                        _pageDown(sender, EventArgs.Empty);
                                        // On a fresh behaviour the total is 0, so a first downward
                                        // turn sets _pendingDown true and _pendingUp false; once
                                        // the total below adds -120, a second downward turn sets
                                        // them the other way.
                                        _pendingDown = _wheelDelta == 0;
                                        _pendingUp = !_pendingDown;
                                        pageTurned = true;
                                    }
                                }
                            }
                            else
                            {
                                if (AssociatedObject.VerticalOffset.Equals(0) && e.Delta > 0)
                                {
                                    if (_pageUp != null)
                                    {
                                        if (Math.Abs(e.Delta) >= 120)
                                        {
                                            _pageUp(sender, EventArgs.Empty);
                                            // Uses <= where the downward branch uses ==: with a
                                            // total of -120 from earlier downward notches, an
                                            // upward turn still sets _pendingDown true.
                                            _pendingDown = _wheelDelta <= 0;
                                            _pendingUp = !_pendingDown;
                                            pageTurned = true;
                                        }
                                    }
                                }
                            }
                        }

                        if (pageTurned)
                        {
                            // Pins the view to the edge just passed, top for an upward wheel and
                            // bottom for a downward one, so the next notch can turn the page
                            // again; handled, so the viewer does not scroll the new page too.
                            e.Handled = true;
                            AssociatedObject.ScrollToVerticalOffset(e.Delta > 0 ? 0 : AssociatedObject.ScrollableHeight);
                        }
                    }
                    break;
                }
                case 1:
                {
                    // Repeats the vertical logic on ScrollableWidth and HorizontalOffset: the left
                    // edge with an upward wheel turns up, the right edge with a downward wheel
                    // turns down.
                    if (!(AssociatedObject.ScrollableWidth <= 0))
                    {
                        var pageTurned = false;
                        _lastWheelTime = DateTime.Now;
                        if (0 != (int) (_lastScrollTime - _lastWheelTime).TotalMilliseconds)
                        {
                            if (AssociatedObject.HorizontalOffset.Equals(AssociatedObject.ScrollableWidth) &&
                                e.Delta < 0)
                            {
                                if (_pageDown != null)
                                {
                                    if (Math.Abs(e.Delta) >= 120)
                                    {
                                        _pageDown(sender, EventArgs.Empty);
                                        _pendingDown = _wheelDelta == 0;
                                        _pendingUp = !_pendingDown;
                                        pageTurned = true;
                                    }
                                }
                            }
                            else
                            {
                                if (AssociatedObject.HorizontalOffset.Equals(0) && e.Delta > 0)
                                {
                                    if (_pageUp != null)
                                    {
                                        if (Math.Abs(e.Delta) >= 120)
                                        {
                                            _pageUp(sender, EventArgs.Empty);
                                            _pendingDown = _wheelDelta <= 0;
                                            _pendingUp = !_pendingDown;
                                            pageTurned = true;
                                        }
                                    }
                                }
                            }
                        }

                        if (pageTurned)
                        {
                            e.Handled = true;
                            // Pins to the left edge after an upward wheel and the right edge after
                            // a downward one, as the vertical case does.
                            AssociatedObject.ScrollToHorizontalOffset(e.Delta > 0 ? 0 : AssociatedObject.ScrollableWidth);
                        }
                    }
                    break;
                }
            }
            // Runs for every event not already handled on entry, whether or not a page turned and
            // even when the viewer cannot scroll.
            _wheelDelta += e.Delta;
        }

        #endregion Methods
    }
}
