/*
 * An asset, made from the editor menu, listing music stations, each with a name, logo and clips;
 * Count and the indexer pass straight to Stations, so a bad index throws as List's does.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Game.GlobalComponent
{
    [CreateAssetMenu(fileName = "MusicList", menuName = "Sound/MusicList", order = 1)]
    public class MusicList : ScriptableObject
    {
        public List<MusicStation> Stations = new List<MusicStation>();

        public int Count
        {
            get { return Stations.Count; }
        }

        public MusicStation this[int index]
        {
            get { return Stations[index]; }
        }
    }

    [Serializable]
    public class MusicStation
    {
        public string Name;
        public Sprite LogoSprite;
        public AudioClip[] AudioClips;
    }
}
