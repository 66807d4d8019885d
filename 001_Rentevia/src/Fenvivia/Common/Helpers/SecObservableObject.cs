/*
 * Gives subclasses property change notification. Handlers subscribe through a custom event whose
 * add and remove accessors swap one shared delegate field with compare-and-exchange. The Set
 * helpers write a backing field and raise the event only when the value really changes. The
 * property name is passed either as a string or as a lambda such as () => Title, which
 * GetPropertyName reduces to the property's name.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Reflection;

namespace Fenvivia.Common.Helpers
{
    public class SecObservableObject : INotifyPropertyChanged
    {
        PropertyChangedEventHandler propertyChanged;

        public event PropertyChangedEventHandler PropertyChanged
        {
            add
            {
                PropertyChangedEventHandler original;
                PropertyChangedEventHandler assumed;

                // Combines onto the delegate just read and stores the result only if the field
                // still holds that delegate. If another thread changed it meanwhile,
                // CompareExchange returns the newer delegate, the comparison fails and the loop
                // retries, so no subscription is lost.
                do
                {
                    original = this.propertyChanged;
                    assumed = original;
                    var newValue = (PropertyChangedEventHandler) Delegate.Combine(assumed, value);
                    original = System.Threading.Interlocked.CompareExchange(ref this.propertyChanged, newValue, assumed);
                } while (original != assumed);
            }
            remove
            {
                PropertyChangedEventHandler original;
                PropertyChangedEventHandler assumed;

                // Same retry loop as add. Removing a handler that was never added leaves the
                // delegate unchanged, so the swap succeeds on the first pass.
                do
                {
                    original = this.propertyChanged;
                    assumed = original;
                    var newValue = (PropertyChangedEventHandler) Delegate.Remove(assumed, value);
                    original = System.Threading.Interlocked.CompareExchange(ref this.propertyChanged, newValue, assumed);
                } while (original != assumed);
            }
        }

        protected PropertyChangedEventHandler PropertyChangedHandler
        {
            get { return this.propertyChanged; }
        }

        public virtual void RaisePropertyChanged(string propertyName)
        {
            // Reading the field once into a local makes the null check and the call use the same
            // delegate, even if another thread removes the last handler in between.
            var propertyChanged = this.propertyChanged;

            if (propertyChanged != null) 
            {
                propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        protected virtual void RaisePropertyChanged<T>(Expression<Func<T>> propertyExpression)
        {
            var propertyChanged = this.propertyChanged;

            if (propertyChanged != null)
            {
                propertyChanged(this, new PropertyChangedEventArgs(GetPropertyName(propertyExpression)));
            }
        }

        /// <summary>
        /// Accepts only a lambda whose body is a member access to a property: () =&gt; Title gives
        /// "Title". A field access or a method call throws ArgumentException, and null throws
        /// ArgumentNullException.
        /// </summary>
        public string GetPropertyName<T>(Expression<Func<T>> propertyExpression)
        {
            if (propertyExpression == null)
            {
                throw new ArgumentNullException(TextResources.Error_PropertyExpressionIsNull);
            }

            var memberExpression = propertyExpression.Body as MemberExpression;
            if (memberExpression == null) {
                throw new ArgumentException(TextResources.Error_PropertyExpressionBody, TextResources.Error_Argument);
            }

            var propertyInfo = memberExpression.Member as PropertyInfo;
            if (propertyInfo == null)
            {
                throw new ArgumentException(TextResources.Error_PropertyExpressionBodyMemberExpression, TextResources.Error_Argument);
            }

            return propertyInfo.Name;
        }

        /// <summary>
        /// Returns false and raises nothing when EqualityComparer&lt;T&gt;.Default finds the values
        /// equal, for example field 5 and newValue 5. Otherwise the field is written before the
        /// event, so handlers read the new value.
        /// </summary>
        protected bool Set<T>(Expression<Func<T>> propertyExpression, ref T field, T newValue)
        {
            if (EqualityComparer<T>.Default.Equals(field, newValue))
            {
                return false;
            }

            field = newValue;
            this.RaisePropertyChanged(propertyExpression);
            return true;
        }

        protected bool Set<T>(string propertyName, ref T field, T newValue)
        {
            if (EqualityComparer<T>.Default.Equals(field, newValue))
            {
                return false;
            }

            field = newValue;
            this.RaisePropertyChanged(propertyName);
            return true;
        }
    }
}
