/*
 * Extends WebView with four bindable delegate properties: three Actions and one Func<bool>, named
 * for refresh, stop-loading, go-back and can-go-back. Each is created OneWayToSource, so a
 * delegate assigned on the control flows out to its binding source rather than in. All four CLR
 * wrappers follow one pattern: read through GetValue; on set, skip equal values, store with
 * SetValue, then raise PropertyChanged by name.
 */
using System;
using Xamarin.Forms;

namespace FenviVex.Control
{
    public class CustomWebView2 : WebView
    {
        /// <summary>
        /// The default value is null, so this property and the other three read null until
        /// something assigns them; check for null before invoking any of them.
        /// </summary>
        public static BindableProperty RefreshCommandProperty = BindableProperty.Create("RefreshCommand", typeof(Action), typeof(CustomWebView2), null, BindingMode.OneWayToSource);
        public static BindableProperty StopLodingCommandProperty = BindableProperty.Create("StopLodingCommand", typeof(Action), typeof(CustomWebView2), null, BindingMode.OneWayToSource);
        public static BindableProperty GoBackCommandProperty = BindableProperty.Create("GoBackCommand", typeof(Action), typeof(CustomWebView2), null, BindingMode.OneWayToSource);
        public static BindableProperty CanGoBackFunctionProperty = BindableProperty.Create("CanGoBackFunction", typeof(Func<bool>), typeof(CustomWebView2), null, BindingMode.OneWayToSource);

        public Action RefreshCommand
        {
            get
            {
                return (Action)GetValue(RefreshCommandProperty);
            }
            set
            {
                // object.Equals on delegates compares target and method list, so reassigning the
                // same delegate returns here without storing or notifying.
                if (object.Equals(RefreshCommand, value))
                {
                    return;
                }
                SetValue(RefreshCommandProperty, value);
                OnPropertyChanged("RefreshCommand");
            }
        }


        public Action StopLodingCommand
        {
            get
            {
                return (Action)GetValue(StopLodingCommandProperty);
            }
            set
            {
                if (object.Equals(StopLodingCommand, value))
                {
                    return;
                }
                SetValue(StopLodingCommandProperty, value);
                OnPropertyChanged("StopLodingCommand");
            }
        }

        public Action GoBackCommand
        {
            get
            {
                return (Action)GetValue(GoBackCommandProperty);
            }
            set
            {
                if (object.Equals(GoBackCommand, value))
                {
                    return;
                }
                SetValue(GoBackCommandProperty, value);
                OnPropertyChanged("GoBackCommand");
            }
        }

        /// <summary>
        /// The one property that returns a result; the caller gets the bool only by invoking the
        /// delegate once it is non-null.
        /// </summary>
        public Func<bool> CanGoBackFunction
        {
            get
            {
                return (Func<bool>)GetValue(CanGoBackFunctionProperty);
            }
            set
            {
                if (object.Equals(CanGoBackFunction, value))
                {
                    return;
                }
                SetValue(CanGoBackFunctionProperty, value);
                OnPropertyChanged("CanGoBackFunction");
            }
        }
    }
}
