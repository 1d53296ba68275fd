/*
 * Wraps System.Text.Json with default options, turning a value of T into a JSON string and back.
 */
namespace DAJ_Library
{
    public static class JsonHelper
    {
        public static string JsonSerializer<T>(T value)
        {
            return System.Text.Json.JsonSerializer.Serialize(value);
        }

        public static T JsonDeserialize<T>(string json)
        {
            return System.Text.Json.JsonSerializer.Deserialize<T>(json);
        }
    }
}
