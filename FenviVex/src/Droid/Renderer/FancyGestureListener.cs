/*
 * Translates Android gesture callbacks into three .NET events. A single tap raises HandTapUped,
 * and a fling is classified by horizontal distance and speed into a left or right swipe.
 */
using System;
using Android.Views;

namespace FenviVex.Droid.Renderer
{
    public class FancyGestureListener : Android.Views.GestureDetector.SimpleOnGestureListener
    {
        public event EventHandler HandTapUped;
        public event EventHandler Hand_SwipeLeft;
        public event EventHandler Hand_SwipeRight;

        public override bool OnSingleTapUp(MotionEvent e)
        {
            if (null != this.HandTapUped)
            {
                this.HandTapUped(this, new EventArgs());
            }
            return true;
        }

        public override bool OnFling(MotionEvent e1, MotionEvent e2, float velocityX, float velocityY)
        {
            // A left swipe needs the start X to exceed the end X by more than 40 px, with
            // horizontal speed over 10 px/s; for example, 300 to 200 gives 100. The mirrored test
            // catches right swipes, and anything shorter raises nothing.
            if ((e1.GetX() - e2.GetX()) > 40 && Math.Abs(velocityX)>10)
            {
                
                if (null != this.Hand_SwipeLeft)
                {
                    this.Hand_SwipeLeft(this, new EventArgs());
                }

            }
            else if ((e2.GetX() - e1.GetX()) > 40 && Math.Abs(velocityX) > 10)
            {
                if (null != this.Hand_SwipeRight)
                {
                    this.Hand_SwipeRight(this, new EventArgs());
                }
            }



            return false;
        }
    }

}
