// Stand-in for the HOTween tweening plug-in (Holoville.HOTween), which can't be had here. Tweens
// really move float, Vector3 and Color properties or fields by name over the player loop's time.
using System;
using System.Collections.Generic;
using System.Reflection;
using Holoville.HOTween.Core;
using UnityEngine;

namespace Holoville.HOTween
{
    /// <summary>
    /// Only three eases exist here; the real plug-in's EaseType has many more, such as sine, cubic
    /// and elastic curves.
    /// </summary>
    public enum EaseType
    {
        Linear,
        EaseInQuad,
        EaseOutQuad
    }

    public class TweenParms
    {
        internal readonly List<KeyValuePair<string, object>> Props = new List<KeyValuePair<string, object>>();
        /// <summary>
        /// Without Ease() this stays Linear, the enum's first member, while the real plug-in
        /// defaults to EaseOutQuad.
        /// </summary>
        internal EaseType EaseType;
        internal Action OnCompleteAction;

        public TweenParms Prop(string name, object value)
        {
            Props.Add(new KeyValuePair<string, object>(name, value));
            return this;
        }

        public TweenParms Ease(EaseType ease)
        {
            EaseType = ease;
            return this;
        }

        public TweenParms OnComplete(Action action)
        {
            OnCompleteAction = action;
            return this;
        }
    }

    public static class HOTween
    {
        internal static readonly List<Tweener> Running = new List<Tweener>();

        /// <summary>Starts moving the target's named members to the given values now.</summary>
        public static Tweener To(object target, float duration, TweenParms parms)
        {
            Tweener tween = new Tweener(target, duration, parms);
            tween.StartTime = Time.time;
            Running.Add(tween);
            return tween;
        }

        internal static void Update()
        {
            foreach (Tweener tween in Running.ToArray())
            {
                if (tween.StartTime <= Time.time && tween.Update())
                    Running.Remove(tween);
            }
        }
    }

    /// <summary>Tweens and callbacks played at their times from Play(), not on their own.</summary>
    public class Sequence
    {
        private readonly List<KeyValuePair<float, Tweener>> items = new List<KeyValuePair<float, Tweener>>();

        public Sequence Insert(float time, Tweener tween)
        {
            HOTween.Running.Remove(tween);
            items.Add(new KeyValuePair<float, Tweener>(time, tween));
            return this;
        }

        public Sequence InsertCallback(float time, Action callback)
        {
            return Insert(time, new Tweener(null, 0f, new TweenParms().OnComplete(callback)));
        }

        public void Play()
        {
            foreach (KeyValuePair<float, Tweener> item in items)
            {
                item.Value.StartTime = Time.time + item.Key;
                HOTween.Running.Add(item.Value);
            }
        }
    }
}

namespace Holoville.HOTween.Core
{
    public class Tweener
    {
        internal float StartTime;
        private readonly object target;
        private readonly float duration;
        private readonly TweenParms parms;
        private object[] from;

        internal Tweener(object target, float duration, TweenParms parms)
        {
            this.target = target;
            this.duration = duration;
            this.parms = parms;
        }

        /// <summary>Moves each member to where it is at this time; true once the tween is done.</summary>
        internal bool Update()
        {
            float t = duration > 0 ? Math.Min(1f, (Time.time - StartTime) / duration) : 1f;
            float eased = parms.EaseType == EaseType.EaseInQuad ? t * t : parms.EaseType == EaseType.EaseOutQuad ? t * (2 - t) : t;
            if (from == null)
                from = parms.Props.ConvertAll(p => Get(p.Key)).ToArray();
            for (int i = 0; i < from.Length; i++)
                Set(parms.Props[i].Key, Lerp(from[i], parms.Props[i].Value, eased));
            if (t < 1f)
                return false;
            if (parms.OnCompleteAction != null)
                parms.OnCompleteAction();
            return true;
        }

        private static object Lerp(object a, object b, float t)
        {
            // Only Vector3, Color and values convertible to float are blended here; the real
            // plug-in also tweens types such as Vector2, Quaternion and string.
            if (a is Vector3)
            {
                Vector3 u = (Vector3)a, v = (Vector3)b;
                return new Vector3(u.x + (v.x - u.x) * t, u.y + (v.y - u.y) * t, u.z + (v.z - u.z) * t);
            }
            if (a is Color)
            {
                Color u = (Color)a, v = (Color)b;
                return new Color(u.r + (v.r - u.r) * t, u.g + (v.g - u.g) * t, u.b + (v.b - u.b) * t, u.a + (v.a - u.a) * t);
            }
            float x = Convert.ToSingle(a), y = Convert.ToSingle(b);
            return x + (y - x) * t;
        }

        private object Get(string name)
        {
            PropertyInfo p = target.GetType().GetProperty(name);
            return p != null ? p.GetValue(target) : target.GetType().GetField(name).GetValue(target);
        }

        private void Set(string name, object value)
        {
            PropertyInfo p = target.GetType().GetProperty(name);
            if (p != null)
                p.SetValue(target, value);
            else
                target.GetType().GetField(name).SetValue(target, value);
        }
    }
}
