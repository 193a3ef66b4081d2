/*
 * Sets UI images to a sprite and a size. Also converts numbers to and from an alphabet-unit
 * notation, where each unit step is a factor of 1000. Both conversions use the same step
 * numbering: steps 1 to 26 are a to z, and step 27 onward use two letters.
 */
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

namespace PelbeLor.Library
{
    /// <summary>
    /// UI와 숫자 표기에 공통으로 쓰는 기능입니다.
    /// </summary>
    public static class CommonLogic
    {
        public static void EnableSprite(Image image, Sprite sprite)
        {
            image.sprite = sprite;
            image.enabled = true;
        }

        public static void EnableSprite(Image image, Sprite sprite, bool nativeSize, float scale)
        {
            EnableSprite(image, sprite);
            if (nativeSize)
            {
                // SetNativeSize runs before the scale, so scale multiplies the sprite's own pixel
                // size. Without nativeSize, it multiplies whatever size the rect already had.
                image.SetNativeSize();
            }
            image.rectTransform.sizeDelta = new Vector2(image.rectTransform.sizeDelta.x * scale, image.rectTransform.sizeDelta.y * scale);
        }

        public static void EnableSprite(Image image, Sprite sprite, float width, float height)
        {
            EnableSprite(image, sprite);
            // Overwrites the rect size outright, whatever it was before.
            image.rectTransform.sizeDelta = new Vector2(width, height);
        }

        public static void DisableSprite(Image image)
        {
            // Only hides the image; the sprite stays assigned.
            image.enabled = false;
        }

        /// <summary>
        /// 1000 단위마다 알파벳 단위를 붙입니다: 1500 은 "1.5a", a ... z 다음은 aa, ab ...
        /// </summary>
        public static string ConvertScalingNumber(double value)
        {
            // 1000 으로 반복해 나누면 오차가 쌓여 단위가 하나 낮아지므로, 단계는 로그로 구합니다.
            int step = value < 1000 ? 0 : (int)Math.Floor(Math.Log10(value) / 3 + 1e-12);
            // Example: 1500 has a log10 of about 3.18, so step is 1 and value becomes 1.5. Values
            // below 1000, including zero and negatives, keep step 0.
            value /= Math.Pow(1000, step);

            // Truncates to two decimals instead of rounding, so 1.999 shows as 1.99. The small
            // offset keeps a value whose product lands just below a whole number from losing a
            // hundredth.
            string number = (Math.Floor(value * 100 + 1e-9) / 100).ToString("0.##", CultureInfo.InvariantCulture);
            if (step == 0)
            {
                return number;
            }
            // Example: step 27 gives (27 - 27) / 26 = 0 and a remainder of 0, so "aa". Step 53
            // gives 1 and 0, so "ba".
            return step <= 26
                ? number + (char)('a' + step - 1)
                : number + (char)('a' + (step - 27) / 26) + (char)('a' + (step - 27) % 26);
        }

        public static string ConvertScalingNumber(double value, CostType type)
        {
            return ConvertScalingNumber(value);
        }

        /// <summary>
        /// ConvertScalingNumber 의 역변환: "1.5a" 는 1500, 숫자가 없는 "a" 는 1000 입니다.
        /// </summary>
        public static double ConvertAlphabetUnitStringToDoubleValue(string unitString)
        {
            int split = unitString.Length;
            // Only trailing letters count as the unit. Letters anywhere else stay in the number
            // part and make double.Parse throw.
            while (split > 0 && char.IsLetter(unitString[split - 1]))
            {
                split--;
            }

            string unit = unitString.Substring(split);
            // With no digits the number is 1. An empty string also gives split 0 and step 0, so it
            // returns 1.
            double number = split == 0 ? 1 : double.Parse(unitString.Substring(0, split), CultureInfo.InvariantCulture);
            // Example: "ba" gives 27 + 1 * 26 + 0 = 53, matching ConvertScalingNumber. Units
            // longer than two letters are read from their first two letters only.
            int step = unit.Length == 0 ? 0 : unit.Length == 1 ? unit[0] - 'a' + 1 : 27 + (unit[0] - 'a') * 26 + (unit[1] - 'a');
            return number * Math.Pow(1000, step);
        }
    }
}
