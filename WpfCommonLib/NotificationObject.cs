/*
 * Provides a base class for bindable objects that raises INotifyPropertyChanged notifications. A
 * property name comes either from the calling member or from a lambda such as () => Title. Both
 * paths end in the same virtual raise method.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Linq.Expressions;

namespace WpfCommonLib
{
    /// <summary>
    /// 通知オブジェクト
    /// </summary>
    public class NotificationObject : INotifyPropertyChanged
    {
        /// <summary>
        /// プロパティ変更イベントハンドラ
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged = delegate { };

        /// <summary>
        /// [CallerMemberName] supplies the calling property's name, so a setter can call this with
        /// no argument.
        /// </summary>
        protected virtual void RaisePropertyChanged([CallerMemberName] string propertyName = null)
        {
            // The event starts out holding an empty delegate, so it can be invoked here without a
            // null check.
            PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        protected void RaisePropertyChanged<T>(Expression<Func<T>> propertyExpression)
        {
            RaisePropertyChanged(ExtractPropertyName<T>(propertyExpression));
        }

        protected string ExtractPropertyName<T>(Expression<Func<T>> propertyExpression)
        {
            // Only a lambda whose body is a direct member access is handled; any other body makes
            // the cast yield null.
            MemberExpression me = propertyExpression.Body as MemberExpression;
            return me.Member.Name;
        }

    }
}
