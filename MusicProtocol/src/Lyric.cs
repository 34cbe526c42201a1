/*
 * Holds a song's lyric as a list of timed lines, each with its start time in milliseconds and its
 * text; lines compare by that time, so sorting the list puts them in playback order.
 */
using System;
using System.Collections.Generic;

namespace MusicProtocol
{
    //下面表示一首歌的所有信息
    public class Lyric
    {
        public List<Item> sentences;

        public Lyric(List<Item> sentences)
        {
            this.sentences = sentences;
        }

        public class Item : IComparable
        {
            public int ms;
            public string sentence;

            public Item(int ms, string sentence)
            {
                this.ms = ms;
                this.sentence = sentence;
            }

            /// <summary>
            /// Returns 1, 0 or -1 as this line starts after, with or before obj, which is expected
            /// to be an Item; equal ms compare equal, and List.Sort does not keep their order.
            /// </summary>
            public int CompareTo(object obj)
            {
                Item test = obj as Item;
                if (this.ms > test.ms)
                {
                    return 1;
                }
                else if (this.ms == test.ms)
                {
                    return 0;
                }
                else
                {
                    return -1;
                }
            }
        }
    }
}
