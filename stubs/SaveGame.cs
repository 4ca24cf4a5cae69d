// Small working replacement for BayatGames' Save Game Free: each key's value is kept as JSON in a
// file of its own in the data folder (Application.persistentDataPath).
using System.IO;
using System.Text.Json;
using UnityEngine;

namespace BayatGames.SaveGameFree
{
    public static class SaveGame
    {
        static readonly JsonSerializerOptions Options = new JsonSerializerOptions { IncludeFields = true };

        static string PathOf(string identifier) => Path.Combine(Application.persistentDataPath, identifier + ".json");

        public static void Save<T>(string identifier, T obj)
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllText(PathOf(identifier), JsonSerializer.Serialize(obj, Options));
        }

        /// <summary>A key never saved gives the type's default.</summary>
        public static T Load<T>(string identifier) =>
            File.Exists(PathOf(identifier)) ? JsonSerializer.Deserialize<T>(File.ReadAllText(PathOf(identifier)), Options) : default;

        public static void Delete(string identifier) => File.Delete(PathOf(identifier));
    }
}
