// Stand-in for the Unity engine, which can't run here: objects, components and behaviours,
// written from what the game's scripts call. It is not the engine's code.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        static bool Alive(Object o) => !(o is null) && !o.destroyed;

        // As in the engine, a destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b) => Alive(a) ? ReferenceEquals(a, b) : !Alive(b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => other is Object o && this == o;
        public override int GetHashCode() => base.GetHashCode();

        public static void Destroy(Object obj) => obj.Kill();

        internal virtual void Kill() => destroyed = true;

        /// <summary>The first component of type T on an active object, in the order the scene made them.</summary>
        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (var go in Engine.objects)
                if (go.activeInHierarchy)
                    foreach (var c in go.components)
                        if (c is T found)
                            return found;
            return null;
        }
    }

    public sealed class GameObject : Object
    {
        public GameObject parent;
        internal readonly List<Component> components = new List<Component>();

        /// <summary>Made in the loaded scene, as the engine does.</summary>
        public GameObject(string name)
        {
            this.name = name;
            Engine.objects.Add(this);
        }

        public bool activeSelf { get; private set; } = true;

        public bool activeInHierarchy => activeSelf && !destroyed && (parent is null || parent.activeInHierarchy);

        public void SetActive(bool value)
        {
            activeSelf = value;
            Engine.AwakenActive();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            return c;
        }

        public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

        internal override void Kill()
        {
            base.Kill();
            foreach (var c in components)
                c.Kill();
            foreach (var child in Engine.objects.Where(o => ReferenceEquals(o.parent, this) && !o.destroyed).ToList())
                child.Kill();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();

        public T GetComponentInParent<T>() where T : Component
        {
            for (var go = gameObject; !(go is null); go = go.parent)
            {
                var found = go.GetComponent<T>();
                if (!(found is null))
                    return found;
            }
            return null;
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        /// <summary>Runs the routine at once up to its first yield; the frame loop resumes it.</summary>
        public void StartCoroutine(IEnumerator routine) => Engine.Resume(Engine.Add(new Engine.Task { owner = this, routine = routine }));

        public void InvokeRepeating(string methodName, float time, float repeatRate) =>
            Engine.Add(new Engine.Task { owner = this, method = methodName, due = Engine.time + time, repeat = repeatRate });

        public void CancelInvoke(string methodName) =>
            Engine.tasks.RemoveAll(t => ReferenceEquals(t.owner, this) && t.method == methodName);
    }
}
