/*
 * Builds random strings, integers and nested Newtonsoft JSON trees, plus fixed sample strings, as
 * test input. Every random size flows through GetRandomInt, which reads one cryptographic byte, so
 * sizes stay between 0 and 255. The JSON builders call each other: the mixed builders pick among
 * object-with-arrays, array and flat-object builders, and the flat objects hold random integer and
 * string values. GetDefaultStringVariations gathers boundary lengths, sample texts and serialized
 * JSON into one list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Security.Cryptography;

namespace Rentevia.Common.Testing
{
    public static class TestUtils
    {
        public static JToken GetRandomJsonToken()
        {
            JToken result;
            // The value is 0 to 4; the even values 0, 2 and 4 give an object, and 1 and 3 give an
            // array.
            var number = GetRandomInt(5);
            if (number % 2 == 0)
                result = GetRandomMixedJsonObject();
            else
                result = GetRandomMixedJsonArray();

            return result;
        }

        public static string GetRandomJsonString()
        {
            string result;
            var number = GetRandomInt(5);
            // Here odd values give an array, so an array comes out for 1 and 3 and an object for
            // 0, 2 and 4.
            if (number % 2 != 0)
                result = GetRandomMixedJsonArray().ToString(Formatting.None);
            else
                result = GetRandomMixedJsonObject().ToString(Formatting.None);

            return result;
        }

        public static JObject GetRandomMixedJsonObject()
        {
            var result = new JObject();
            // count is 0 or 1, so the result is either empty or holds the two entries added for i
            // = 0, a mixed array and an object with arrays.
            var count = GetRandomInt(2);
            for (var i = 0; i < count; i++)
            {
                if (i % 3 == 0)
                    result.Add(GetRandomString(GetRandomInt(256)), GetRandomMixedJsonArray());

                if (i % 3 == 0)
                    result.Add(GetRandomString(GetRandomInt(256)), GetRandomJsonObjectWithArrays());
                else if (i % 2 == 0)
                    result.Add(GetRandomString(GetRandomInt(256)), GetRandomJsonArray());
                else
                    result.Add(GetRandomString(GetRandomInt(256)), GetRandomJsonObject());
            }
            return result;
        }

        public static JArray GetRandomMixedJsonArray()
        {
            var result = new JArray();
            // count is 0 or 1, so the array is empty or holds one object-with-arrays.
            var count = GetRandomInt(2);
            for (var i = 0; i < count; i++)
            {
                if (i % 3 == 0)
                    result.Add(GetRandomJsonObjectWithArrays());
                else if (i % 2 == 0)
                    result.Add(GetRandomJsonArray());
                else
                    result.Add(GetRandomJsonObject());
            }
            return result;
        }

        public static JObject GetRandomJsonObjectWithArrays()
        {
            var result = new JObject();
            for (var i = 0; i < 5; i++)
            {
                // JObject.Add throws on a duplicate property name. Two keys generated within the
                // same clock tick with equal lengths, or two empty keys, collide, and such an
                // entry is skipped.
                try
                {
                    if (i % 2 == 0)
                        result.Add(GetRandomString(GetRandomInt(256)), GetRandomJsonArray());
                    else
                        result.Add(GetRandomString(GetRandomInt(256)), GetRandomJsonObject());
                }
                catch (Exception)
                {
                }
            }
            return result;
        }

        public static JArray GetRandomJsonArray()
        {
            var result = new JArray();
            var count = GetRandomInt(5);
            // One object is generated once and added count times (0 to 4), so all entries share
            // the same keys and values.
            var content = GetRandomJsonObject();
            for (var i = 0; i < count; i++)
            {
                result.Add(content);
            }
            return result;
        }

        public static JObject GetRandomJsonObject()
        {
            var result = new JObject();
            var count = GetRandomInt(5);
            for (var i = 0; i < count; i++)
            {
                try
                {
                    if (i % 2 == 0)
                        result.Add(GetRandomString(GetRandomInt(256)), GetRandomInt(2048));
                    else
                        result.Add(GetRandomString(GetRandomInt(256)), GetRandomString(GetRandomInt(2048)));
                }
                catch (Exception)
                {
                }
            }
            return result;
        }

        public static List<string> GetDefaultStringVariations()
        {
            // The lengths sit around the 255/256 and 2048 boundaries; with the 8 fixed samples and
            // 2 JSON strings, the list holds 18 entries.
            var result = new int[] { 0, 1, 255, 256, 257, 1000, 2000, 2048 }
                .Select(x => TestUtils.GetRandomString(x)).ToList();

            result.Add(GetAccentedCharsString());
            result.Add(GetAsianCharsString());
            result.Add(GetSpecialCharsString());
            result.Add(GetStringSingleSpace());
            result.Add(GetStringWithMultipleSpaces());
            result.Add(GetStringWithEol());
            result.Add(GetStringSqlInjection());
            result.Add(GetStringWithRestUrl());

            result.Add(TestUtils.GetRandomJsonObject().ToString(Formatting.None));
            result.Add(TestUtils.GetRandomJsonArray().ToString(Formatting.None));

            return result;
        }

        /// <summary>
        /// A single byte gives 0 to 255 before the modulo, so the result never exceeds 255 even for
        /// max 2048. A max of 0 or less returns 0.
        /// </summary>
        public static int GetRandomInt(int max)
        {
            var bytes = new byte[1];
            var prng = new RNGCryptoServiceProvider();
            prng.GetBytes(bytes);
            return max > 0 ? Convert.ToInt32(bytes[0]) % max : 0;
        }

        public static string GetRandomBase64String(int length)
        {
            var rnd = new byte[length];
            RandomNumberGenerator.Create()
                .GetBytes(rnd);

            // Base64 output is about 4/3 as long as the input, so truncating to length keeps only
            // length characters. For example, 6 bytes encode to 8 characters and are cut to 6.
            return Convert.ToBase64String(rnd).Remove(length);
        }

        public static String GetRandomString()
        {
            // use current date time as seed for 'random' generator
            var rand = new Random((int)DateTime.Now.Ticks);

            // build random string
            var sb = new System.Text.StringBuilder();
            // The length is 0 to 255, so an empty string is possible.
            var length = GetRandomInt(256);
            for (var x = 0; x < length; x++)
            {
                var ch = Convert.ToChar(Convert.ToInt32(Math.Floor((26 * rand.NextDouble()) + 65)));
                sb.Append(ch);
            }

            // return string
            return sb.ToString();
        }

        public static String GetRandomString(int length)
        {
            // use current date time as seed for 'random' generator
            var rand = new Random((int)DateTime.Now.Ticks);

            // build random string
            var sb = new System.Text.StringBuilder();
            for (var x = 0; x < length; x++)
            {
                // 65 + floor(26 × [0,1)) gives codes 65 to 90, the uppercase letters A to Z.
                var ch = Convert.ToChar(Convert.ToInt32(Math.Floor((26 * rand.NextDouble()) + 65)));
                sb.Append(ch);
            }

            // return string
            return sb.ToString();
        }

        public static String GetAccentedCharsString()
        {
            return @"ŠŒŽšœžŸ¥µÀÁÂÃÄÅÆÇÈÉÊËÌÍÎÏÐÑÒÓÔÕÖØÙÚÛÜÝßàáâãäåæçèéêëìíîïðñòóôõöøùúûüýÿ";
        }

        public static String GetAsianCharsString()
        {
            return @"一乙丁七乃九了二人儿入八几刀刁力匕十卜又三下丈上丫丸凡久么也乞于亡兀刃勺千叉口土士夕大女子孑孓寸小尢尸山川工己已巳巾干幺广廴廾弋弓彐彡彳心戈戶手支攴文斗斤方无日曰月木欠止歹殳毋比毛氏气水火爪父爻爿片牙牛犬王瓦皮皿目矛矢石示内禸肀禾穴立竹米糸缶网羊羽老而耒耳聿肉自至臼舌舛舟衣襾見角言谷豆豕豸貝赤走足身車辛辰辵邑酉釆里长门阜隶隹雨靑非齊隻";
        }

        public static String GetSpecialCharsString()
        {
            return @"`~!@#$%^&*()_ += []\{}|;':"",./<>?";
        }

        public static String GetStringSingleSpace()
        {
            return "Lorem ipsum dolor nulla porro quam architecto est quasi laborum odio veritatis, corporis ex, commodi rerum iste commodi laborum voluptates doloremque ea saepe necessitatibus quod, nihil iste ipsam non alias delectus sunt quia dolor eligendi incidunt amet ex beatae.";
        }

        public static String GetStringWithMultipleSpaces()
        {
            return "Lorem ipsum dolor  nulla porro quam  architecto est quasi laborum odio veritatis,  corporis ex, commodi  rerum iste commodi laborum  voluptates doloremque ea  saepe necessitatibus quod,  nihil iste  ipsam non alias delectus  sunt quia dolor eligendi incidunt   amet ex beatae.";
        }

        public static String GetStringWithEol()
        {
            return "Lorem ipsum dolor \r\nnulla porro quam \r\narchitecto est quasi laborum odio veritatis, \r\ncorporis ex, commodi \r\nrerum iste commodi laborum \r\nvoluptates doloremque ea \r\nsaepe necessitatibus quod, \r\nnihil iste \r\nipsam non alias delectus \r\nsunt quia dolor eligendi incidunt \r\namet ex beatae.";
        }

        public static string GetStringSqlInjection()
        {
            return "WHERE code  IN(104, 107, 124) AND SQL_COL_IND < 20--'";
        }

        public static String GetStringWithRestUrl()
        {
            return "https://files.example/en/d/3dsfewf-fef/åäö-ï-ŠŒŽšœžŸ¥µÀÁÂÃÄÅÆÇÈÉÊËÌÍÎÏÐÑÒÓÔÕÖØÙÚÛÜÝßàáâãäåæçèéêëìíîïðñòóôõöøùúûüýÿ.txt";
        }
    }
}
