/*
 * Base for objects that hook bindings onto one content object at a time. Subclasses supply the
 * create and clear steps, and Dispose detaches any current content once.
 */
using System;
namespace App.Bindings {
#pragma warning disable
    internal abstract class BindingHolder<T> : IDisposable where T : class {
        private T content;
        private bool disposed;
        protected abstract void CreateBindings();
        protected abstract void ClearBindings();
        public T GetContent() {
            return content;
        }
        /// <summary>
        /// Bindings on the old content are cleared before the swap, and new ones are made only when
        /// the new value is non-null.
        /// </summary>
        public void SetContent(T value) {
            if (content != null) {
                ClearBindings();
            }
            content = value;
            if (content != null) {
                CreateBindings();
            }
        }
        public void Dispose() {
            if (disposed == true)
                return;
            disposed = true;
            SetContent(null);
        }
    }
}
