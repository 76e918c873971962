// Stand-in for BayatGames.SaveGameFree (SaveGame), the save package: a small working replacement.
// Each identifier is one file under Application.persistentDataPath holding the JSON of the public
// fields; with Encode on, the file holds that text Base64-encoded instead of plain.
using System;
using System.IO;
using System.Text;
using System.Text.Json;
using UnityEngine;

namespace BayatGames.SaveGameFree
{
    public static class SaveGame
    {
        static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

        public static bool Encode;

        public static void Save<T>(string identifier, T obj)
        {
            string text = JsonSerializer.Serialize(obj, options);
            if (Encode) text = Convert.ToBase64String(Encoding.UTF8.GetBytes(text));
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllText(FilePath(identifier), text);
        }

        /// <summary>The saved object, or default when nothing was saved under the identifier.</summary>
        public static T Load<T>(string identifier)
        {
            string path = FilePath(identifier);
            if (!File.Exists(path)) return default;
            string text = File.ReadAllText(path);
            if (Encode) text = Encoding.UTF8.GetString(Convert.FromBase64String(text));
            return JsonSerializer.Deserialize<T>(text, options);
        }

        static string FilePath(string identifier) => Path.Combine(Application.persistentDataPath, identifier);
    }
}
