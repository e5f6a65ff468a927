/*
 * Maps each LESSION_CATEGORY value to a Chinese display label for UI text, such as MATH to 数学.
 */
using UnityEngine;

namespace STUDY
{
    public static class ExtensionMethods
    {
        public static string ToFriendlyString(this LESSION_CATEGORY e)
        {
            switch (e)
            {
                case LESSION_CATEGORY.CHINESE:
                    return "中文";
                case LESSION_CATEGORY.MATH:
                    return "数学";
                case LESSION_CATEGORY.ENGLISH:
                    return "英语";
                case LESSION_CATEGORY.SCIENCE:
                    return "理综";
                case LESSION_CATEGORY.LIBERAL:
                    return "文综";

                // Catches values cast from integers outside the enum, returning a fixed fallback
                // text instead of throwing.
                default:
                    return "Horrible Failure!!";
            }
        }
    }
}
