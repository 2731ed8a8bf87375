// Stand-in for the iTween tween library bundled under MoPubLib: each tween is a component that moves, fades or scales its object over its time (plain linear ease).
using System;
using System.Collections;
using UnityEngine;

namespace MoPubLib
{
    public class iTween : MonoBehaviour
    {
        public enum EaseType { easeInCubic, easeOutBack, easeInBack, easeInQuint }

        float time, elapsed;
        Action<float> step;

        public static Hashtable Hash(params object[] args)
        {
            Hashtable table = new Hashtable();
            for (int i = 0; i + 1 < args.Length; i += 2) table[args[i]] = args[i + 1];
            return table;
        }

        public static void MoveTo(GameObject target, Hashtable args)
        {
            Transform tf = target.transform;
            Vector3 from = tf.position, to = from;
            if (args.ContainsKey("x")) to.x = Convert.ToSingle(args["x"]);
            if (args.ContainsKey("y")) to.y = Convert.ToSingle(args["y"]);
            // Only the x, y and time keys are read here; easetype, delay, oncomplete and other
            // iTween keys are ignored, and a missing time gives 0 rather than iTween's default of
            // one second.
            Begin(target, Convert.ToSingle(args["time"]), t => tf.position = Vector3.Lerp(from, to, t));
        }

        public static void FadeTo(GameObject target, float alpha, float time)
        {
            foreach (Renderer r in target.GetComponentsInChildren<Renderer>())
            {
                Material mat = r.material;
                Color from = mat.color;
                Begin(target, time, t => { Color c = from; c.a = Mathf.Lerp(from.a, alpha, t); mat.color = c; });
            }
        }

        public static void ScaleFrom(GameObject target, Vector3 scale, float time)
        {
            Transform tf = target.transform;
            Vector3 to = tf.localScale;
            tf.localScale = scale;
            Begin(target, time, t => tf.localScale = Vector3.Lerp(scale, to, t));
        }

        public static void Stop(GameObject target)
        {
            foreach (iTween tween in target.GetComponents<iTween>()) Destroy(tween);
        }

        static void Begin(GameObject target, float time, Action<float> step)
        {
            iTween tween = target.AddComponent<iTween>();
            tween.time = time;
            tween.step = step;
        }

        void Update()
        {
            elapsed += Time.deltaTime;
            step(time > 0 ? elapsed / time : 1);
            if (elapsed >= time) Destroy(this);
        }
    }
}
