/*
 * An extension that copies one WPF Style into another. It first merges style2's BasedOn chain
 * recursively, then appends style2's setters and triggers and copies its resources into style1, so
 * base entries come before derived ones.
 */
using System;
using System.Windows;

namespace VelteRel.Wpf.Classes
{
    public static class MultiStyleMethods
    {
        public static void Merge(this Style style1, Style style2)
        {
            if (style1 == null) throw new ArgumentNullException("style1");
            if (style2 == null) throw new ArgumentNullException("style2");
            // Narrows style1's target type only when style2 targets the same type or a derived
            // one.
            if (style1.TargetType.IsAssignableFrom(style2.TargetType)) style1.TargetType = style2.TargetType;
            if (style2.BasedOn != null) Merge(style1, style2.BasedOn);
            foreach (SetterBase setter in style2.Setters) style1.Setters.Add(setter);
            foreach (TriggerBase trigger in style2.Triggers) style1.Triggers.Add(trigger);
            foreach (var value in style2.Resources.Keys) style1.Resources[value] = style2.Resources[value];
        }
    }
}
