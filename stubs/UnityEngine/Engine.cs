// Stand-in for the Unity player that runs the scripts: the host registers its scenes here, starts one and runs the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Keeps every GameObject in one list, oldest first, and reaches scripts only through
    /// reflection on method names. Frame sends FixedUpdate, steps Physics2D and sends Update. It
    /// then resumes coroutines whose frame and WaitForSeconds time have come, removes objects whose
    /// Destroy time has passed, and loads any scene asked for during the frame. Play wipes all
    /// state, kept objects included, while a scene load removes only root objects that are not
    /// kept. Clone backs Instantiate by copying a hierarchy member by member and pointing
    /// references inside it at the copies.
    /// </summary>
    public static class Engine
    {
        const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
        public static readonly HashSet<KeyCode> KeysHeld = new HashSet<KeyCode>();
        public static bool Quit;

        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<KeyValuePair<GameObject, float>> destroys = new List<KeyValuePair<GameObject, float>>();
        internal static int frameCount, levelLoadFrame;
        internal static string sceneName, pendingScene;
        static List<Routine> routines = new List<Routine>();

        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator steps;
            public int wakeFrame;
            public float wakeTime;
        }

        // The objects that are active, oldest first
        public static List<GameObject> ActiveObjects()
        {
            return objects.FindAll(found => found.activeInHierarchy);
        }

        // Starts afresh, as the player does, in the named scene
        public static void Play(string scene)
        {
            objects.ToList().ForEach(Remove);
            destroys.Clear();
            routines.Clear();
            Physics2D.ignored.Clear();
            Physics2D.contacts.Clear();
            KeysHeld.Clear();
            Quit = false;
            frameCount = 0;
            LoadScene(scene);
            LoadPending();
        }

        // One frame in Unity's order: FixedUpdate, physics, Update, coroutines, destroys, a scene load
        public static void Frame()
        {
            // This stub sends FixedUpdate exactly once per frame, while Unity runs it zero or more
            // times per frame, as its fixed timestep requires.
            Send("FixedUpdate");
            Physics2D.Simulate();
            // Awake, OnEnable and LateUpdate are never sent in this stub, though Unity sends all
            // three.
            Send("Update");
            foreach (Routine routine in routines.ToList())
            {
                if (!routine.owner || frameCount >= routine.wakeFrame && Time.time >= routine.wakeTime && !Step(routine))
                {
                    routines.Remove(routine);
                }
            }
            foreach (KeyValuePair<GameObject, float> destroy in destroys.FindAll(due => Time.time >= due.Value))
            {
                destroys.Remove(destroy);
                Remove(destroy.Key);
            }
            frameCount++;
            LoadPending();
        }

        public static void DrawGizmos()
        {
            Scripts().ForEach(script => Invoke(script, "OnDrawGizmos", null));
        }

        internal static void LoadScene(string scene)
        {
            if (Scenes.ContainsKey(scene))
            {
                pendingScene = scene;
            }
            else
            {
                Console.Error.WriteLine("Scene '" + scene + "' couldn't be loaded: it has not been added to the build");
            }
        }

        static void LoadPending()
        {
            if (pendingScene == null)
            {
                return;
            }
            objects.FindAll(found => found.transform.parent == null && !found.kept).ForEach(Remove);
            sceneName = pendingScene;
            pendingScene = null;
            levelLoadFrame = frameCount;
            Console.WriteLine("Scene " + sceneName + " loaded");
            Scenes[sceneName]();
        }

        static void Remove(GameObject removed)
        {
            removed.destroyed = true;
            removed.components.ForEach(component => component.destroyed = true);
            objects.Remove(removed);
            removed.transform.children.ForEach(child => Remove(child.gameObject));
        }

        internal static void Say(Component source, string happened)
        {
            string path = source.name;
            for (Transform parent = source.transform.parent; parent != null; parent = parent.parent)
            {
                path = parent.name + "/" + path;
            }
            Console.WriteLine(path + " " + happened);
        }

        static List<MonoBehaviour> Scripts()
        {
            return ActiveObjects().SelectMany(found => found.components.OfType<MonoBehaviour>()).ToList();
        }

        // Starts each active script that has not started, then sends the message to every active script
        static void Send(string message)
        {
            List<MonoBehaviour> scripts = Scripts();
            foreach (MonoBehaviour script in scripts.Where(found => !found.started && found.gameObject.activeInHierarchy))
            {
                script.started = true;
                Invoke(script, "Start", null);
            }
            scripts.FindAll(found => found.gameObject.activeInHierarchy).ForEach(script => Invoke(script, message, null));
        }

        internal static void SendTo(GameObject target, string message, object argument)
        {
            target.components.OfType<MonoBehaviour>().ToList().ForEach(script => Invoke(script, message, argument));
        }

        // Finds the message by name on the script's class or the nearest base class that has it, private ones too
        static void Invoke(MonoBehaviour script, string message, object argument)
        {
            for (Type type = script.GetType(); type != typeof(MonoBehaviour); type = type.BaseType)
            {
                MethodInfo method = type.GetMethod(message, Members);
                if (method != null)
                {
                    try
                    {
                        method.Invoke(script, method.GetParameters().Length == 0 ? null : new[] { argument });
                    }
                    catch (TargetInvocationException exception)
                    {
                        Console.Error.WriteLine(exception.InnerException);
                    }
                    return;
                }
            }
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator steps)
        {
            Routine routine = new Routine { owner = owner, steps = steps };
            if (Step(routine))
            {
                routines.Add(routine);
            }
        }

        // Runs a coroutine to its next yield; false once it has ended
        static bool Step(Routine routine)
        {
            try
            {
                if (!routine.steps.MoveNext())
                {
                    return false;
                }
            }
            catch (Exception exception)
            {
                Console.Error.WriteLine(exception);
                return false;
            }
            routine.wakeFrame = frameCount + 1;
            routine.wakeTime = Time.time + ((routine.steps.Current as WaitForSeconds)?.seconds ?? 0);
            return true;
        }

        // What Unity's serializer gives a component's public fields that are still null
        internal static void Serialize(Component component)
        {
            foreach (FieldInfo field in component.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
            {
                Type type = field.FieldType;
                if (field.GetValue(component) != null || typeof(Object).IsAssignableFrom(type))
                {
                    continue;
                }
                // A null List<T> field stays null in this stub, while Unity's serializer gives it
                // an empty list.
                if (type.IsArray)
                {
                    field.SetValue(component, Array.CreateInstance(type.GetElementType(), 0));
                }
                else if (type != typeof(string) && type.IsDefined(typeof(SerializableAttribute), false))
                {
                    field.SetValue(component, Activator.CreateInstance(type));
                }
            }
        }

        // Copies an object with its children and components; references inside the copied hierarchy point to the copies
        internal static GameObject Clone(GameObject original)
        {
            var copies = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            var made = new List<GameObject>();
            CloneTree(original.transform, copies, made);
            foreach (object copy in copies.Values.ToList())
            {
                CopyFields(copy, copies);
            }
            GameObject root = made[0];
            root.name = original.name + "(Clone)";
            root.transform.parentTransform = null;
            root.transform.localPosition = original.transform.position;
            foreach (GameObject copy in made)
            {
                objects.Add(copy);
                copy.components.OfType<MonoBehaviour>().ToList().ForEach(script => script.started = false);
            }
            return root;
        }

        static void CloneTree(Transform original, Dictionary<object, object> copies, List<GameObject> made)
        {
            GameObject copy = (GameObject)MemberwiseCopy(original.gameObject);
            copies[original.gameObject] = copy;
            made.Add(copy);
            original.gameObject.components.ForEach(component => copies[component] = MemberwiseCopy(component));
            original.children.ForEach(child => CloneTree(child, copies, made));
        }

        static object MemberwiseCopy(object original)
        {
            return typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(original, null);
        }

        static void CopyFields(object copy, Dictionary<object, object> copies)
        {
            for (Type type = copy.GetType(); type != null; type = type.BaseType)
            {
                // Private and non-serialized fields are copied too in this stub, whereas Unity's
                // Instantiate carries over only serialized fields.
                foreach (FieldInfo field in type.GetFields(Members))
                {
                    field.SetValue(copy, Copy(field.GetValue(copy), copies));
                }
            }
        }

        static object Copy(object value, Dictionary<object, object> copies)
        {
            if (value == null || value is string || value is Object && !copies.ContainsKey(value))
            {
                return value;
            }
            if (copies.TryGetValue(value, out object copy))
            {
                return copy;
            }
            Type type = value.GetType();
            if (value is Array array)
            {
                Array copiedArray = (Array)array.Clone();
                for (int i = 0; i < array.Length; i++)
                {
                    copiedArray.SetValue(Copy(array.GetValue(i), copies), i);
                }
                return copiedArray;
            }
            if (value is IList list && type.IsGenericType)
            {
                IList copiedList = (IList)Activator.CreateInstance(type);
                foreach (object item in list)
                {
                    copiedList.Add(Copy(item, copies));
                }
                return copiedList;
            }
            if (type.IsClass && type.IsDefined(typeof(SerializableAttribute), false))
            {
                copy = MemberwiseCopy(value);
                copies[value] = copy;
                CopyFields(copy, copies);
                return copy;
            }
            return value;
        }
    }
}
