// Stand-in for the Blend SDK's System.Windows.Interactivity (Behavior, Behavior<T>, the behaviour
// collection and Interaction.GetBehaviors), which NuGet here does not serve.
using System.Collections.Specialized;

namespace System.Windows.Interactivity
{
    public abstract class Behavior : Freezable
    {
        internal abstract void Attach(DependencyObject dependencyObject);

        internal abstract void Detach();

        protected override Freezable CreateInstanceCore()
        {
            return (Freezable)Activator.CreateInstance(GetType());
        }
    }

    public abstract class Behavior<T> : Behavior where T : DependencyObject
    {
        protected T AssociatedObject { get; private set; }

        protected virtual void OnAttached() { }

        protected virtual void OnDetaching() { }

        internal override void Attach(DependencyObject dependencyObject)
        {
            // Unlike the Blend SDK's Behavior, which throws InvalidOperationException when it is
            // already attached to another object or given an object of the wrong type, this stub
            // replaces AssociatedObject without any check, and a wrong type fails here with
            // InvalidCastException.
            AssociatedObject = (T)dependencyObject;
            OnAttached();
        }

        internal override void Detach()
        {
            OnDetaching();
            AssociatedObject = null;
        }
    }

    /// <summary>
    /// Attaches each behaviour added to it to the element that owns it, and detaches removed ones.
    /// </summary>
    public sealed class BehaviorCollection : FreezableCollection<Behavior>
    {
        private readonly DependencyObject owner;

        internal BehaviorCollection(DependencyObject owner)
        {
            this.owner = owner;
            ((INotifyCollectionChanged)this).CollectionChanged += OnCollectionChanged;
        }

        private void OnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (owner == null) { return; }
            if (e.OldItems != null)
            {
                foreach (Behavior behavior in e.OldItems) { behavior.Detach(); }
            }
            if (e.NewItems != null)
            {
                foreach (Behavior behavior in e.NewItems) { behavior.Attach(owner); }
            }
        }

        protected override Freezable CreateInstanceCore()
        {
            return new BehaviorCollection(null);
        }
    }

    public static class Interaction
    {
        private static readonly DependencyProperty BehaviorsProperty = DependencyProperty.RegisterAttached(
            "ShadowBehaviors", typeof(BehaviorCollection), typeof(Interaction));

        public static BehaviorCollection GetBehaviors(DependencyObject obj)
        {
            var behaviors = (BehaviorCollection)obj.GetValue(BehaviorsProperty);
            if (behaviors == null)
            {
                behaviors = new BehaviorCollection(obj);
                obj.SetValue(BehaviorsProperty, behaviors);
            }
            return behaviors;
        }
    }
}
