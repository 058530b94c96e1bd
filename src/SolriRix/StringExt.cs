/*
 * WordCount splits on spaces, dots and question marks and drops empty parts. EnumParse returns the
 * first value from 0 to 99 whose enum name matches, or -1.
 */
using System;
using UnityEngine;

namespace SolriRix {
    public static class StringExt {
        public static int WordCount(this string str) {
            return str.Split(new char[] { ' ', '.', '?' }, StringSplitOptions.RemoveEmptyEntries).Length;
        }

        public static int EnumParse<T>(this string value) {
            for (int i = 0; i < 100; i++) {
                if (Enum.GetName(typeof(T), i) == value) {
                    return i;
                }
            }
            return -1;
        }
    }
}
