/*
 * An Android renderer that turns touches on a LongPressMaskingView into calls on that view. A Down
 * event is passed on at once as a long-press start, and Up or Cancel as its end. Every touch and
 * generic motion event also goes to a GestureDetector, whose FancyGestureListener raises tap-up
 * and left or right swipe events. The renderer relays these to the view's matching methods.
 * Handlers are attached when the renderer gets its first element and detached when the element
 * becomes null.
 */
using System;
using System.Linq;

using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

using Android.Content;
using FenviVex.Control;
using FenviVex.Droid.Renderer;

[assembly: ExportRenderer(typeof(LongPressMaskingView), typeof(LongPressMaskingViewRenderer_Droid))]
namespace FenviVex.Droid.Renderer
{
    public class LongPressMaskingViewRenderer_Droid : ViewRenderer
    {
        private LongPressMaskingView _longPressMaskingView;
        /// <summary>
        /// Created once per renderer and wrapped by the detector, so gestures recognised by
        /// OnTouchEvent come back as events on this listener.
        /// </summary>
        private readonly FancyGestureListener _listener;
        private readonly Android.Views.GestureDetector _detector;

        public LongPressMaskingViewRenderer_Droid()
        {
            _listener = new FancyGestureListener();
            _detector = new Android.Views.GestureDetector(_listener);
        }

        protected override void OnElementChanged(ElementChangedEventArgs<View> e)
        {
            base.OnElementChanged(e);
            if (e.NewElement != null)
            {
                _longPressMaskingView = e.NewElement as LongPressMaskingView;
            }

            // Detect when the instance has been detached from an view.
            // Be sure to unsubscribe to prevent memory leaks.
            if (e.NewElement == null)
            {
                this.GenericMotion -= HandleGenericMotion;
                this.Touch -= HandleTouch;
                _listener.HandTapUped -= OnHandTapUped;
                _listener.Hand_SwipeLeft -= OnHand_SwipedLeft;
                _listener.Hand_SwipeRight -= OnHand_SwipedRight;
            }

            // Subscribing only when there was no old element means a renderer moved from one
            // element to another keeps its existing handlers and does not attach them twice.
            if (e.OldElement == null)
            {
                this.GenericMotion += HandleGenericMotion;
                this.Touch += HandleTouch;
                _listener.HandTapUped += OnHandTapUped;
                _listener.Hand_SwipeLeft += OnHand_SwipedLeft;
                _listener.Hand_SwipeRight += OnHand_SwipedRight;
            }
        }
        void HandleTouch(object sender, TouchEventArgs e)//触摸
        {
            try
            {
                // The element is read again on every touch rather than trusted from the field. If
                // it is not a LongPressMaskingView, the cast yields null, the call throws, and the
                // catch below drops the event without effect.
                _longPressMaskingView = Element as LongPressMaskingView;
                if (e.Event.Action == Android.Views.MotionEventActions.Down)
                {
                    _longPressMaskingView.HandleLongPress(this, new EventArgs());
                }
                // Cancel is treated like Up, so a touch stream cut off by the system still sends
                // the view an end call.
                if (e.Event.Action == Android.Views.MotionEventActions.Up || e.Event.Action == Android.Views.MotionEventActions.Cancel)
                {
                    _longPressMaskingView.HandleLongPress_End(this, new EventArgs());
                }
                // The detector runs after the direct start and end calls, so for the same event
                // the long-press start reaches the view before any tap or swipe the detector
                // raises.
                _detector.OnTouchEvent(e.Event);
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Generic motion events feed only the detector; they never produce long-press start or end
        /// calls.
        /// </summary>
        void HandleGenericMotion(object sender, GenericMotionEventArgs e)//手势动作
        {
            _detector.OnTouchEvent(e.Event);
        }

        void OnHandTapUped(object sender, EventArgs e)
        {
            // The tap and swipe relays below follow the same pattern: read the current element,
            // then forward with this renderer as the sender.
            _longPressMaskingView = Element as LongPressMaskingView;
            _longPressMaskingView.HandTapUped(this, new EventArgs());
        }


        void OnHand_SwipedLeft(object sneder, EventArgs e)
        {
            _longPressMaskingView = Element as LongPressMaskingView;
            _longPressMaskingView.Hand_Swiping_Left(this, new EventArgs());
        }

        void OnHand_SwipedRight(object sender, EventArgs e)
        {
            _longPressMaskingView = Element as LongPressMaskingView;
            _longPressMaskingView.Hand_Swiping_Right(this, new EventArgs());
        }
    }
}
