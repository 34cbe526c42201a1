using System;
using System.Windows.Media;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace CalabashFont
{
    /// <summary>
    /// WPF颜色，序列化为 {"color":{"A":255,"R":255,"G":255,"B":255}}
    /// </summary>
    public class WpfColor
    {
        public WpfColor()
        {
        }

        public WpfColor(Color color)
        {
            this.color = color;
        }

        [JsonConverter(typeof(ArgbConverter))]
        public Color color { get; set; }

        /// <summary>
        /// Color 按 A、R、G、B 四个字节读写
        /// </summary>
        private class ArgbConverter : JsonConverter
        {
            public override bool CanConvert(Type objectType)
            {
                return objectType == typeof(Color);
            }

            public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
            {
                JObject o = JObject.Load(reader);
                return Color.FromArgb((byte)o["A"], (byte)o["R"], (byte)o["G"], (byte)o["B"]);
            }

            public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
            {
                Color c = (Color)value;
                new JObject(new JProperty("A", c.A), new JProperty("R", c.R), new JProperty("G", c.G), new JProperty("B", c.B)).WriteTo(writer);
            }
        }
    }
}
