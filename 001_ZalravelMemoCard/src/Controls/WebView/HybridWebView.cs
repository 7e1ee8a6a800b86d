/*
 * A WebView that holds one callback taking two strings and forwards calls to it on the main
 * thread; it also carries a bindable Uri string. RegisterAction stores the callback, replacing any
 * earlier one, and Cleanup clears it. InvokeAction calls the callback only while one is
 * registered.
 */
using System;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace Zalravel.MemoCard.Controls.WebView
{
    public class HybridWebView : Xamarin.Forms.WebView
    {
        public static readonly BindableProperty UriProperty = BindableProperty.Create(
            propertyName: nameof(Uri),
            returnType: typeof(string),
            declaringType: typeof(HybridWebView),
            defaultValue: default(string),
            defaultBindingMode: BindingMode.TwoWay);

        /// <summary>
        /// The only callback slot; it is read on each InvokeAction and read again inside the queued
        /// lambda.
        /// </summary>
        private Action<string, string> _action;

        public string Uri
        {
            get => (string)GetValue(UriProperty);
            set => SetValue(UriProperty, value);
        }

        public void RegisterAction(Action<string, string> callback)
        {
            _action = callback;
        }

        public void Cleanup()
        {
            _action = null;
        }

        public void InvokeAction(string editCard, string cardSetId)
        {
            // Calls are dropped when no callback is registered or when both arguments are null; a
            // call with just one null argument still reaches the callback.
            if (_action == null || (editCard == null && cardSetId == null))
            {
                return;
            }

            // Handlers always run on the main thread. Off it, the call is queued and returns
            // before the handler runs; a Cleanup in between drops it.
            if (MainThread.IsMainThread)
            {
                _action.Invoke(editCard, cardSetId);
            }
            else
            {
                MainThread.BeginInvokeOnMainThread(() => _action?.Invoke(editCard, cardSetId));
            }
        }
    }
}
