/*
 * Builds a credits list under m_Content each time the component is enabled, and clears it on
 * disable. For each station in m_StationList that has at least one clip, it adds a station entry
 * with the logo and upper-cased name, followed by one entry per clip. Each clip entry is labelled
 * with the clip's name unless that name has a fixed replacement label.
 */
using UnityEngine;

namespace Game.GlobalComponent
{
    public class CreditsManager : MonoBehaviour
    {
        [SerializeField] private MusicList m_StationList;
        [SerializeField] private Transform m_Content;
        [SerializeField] private BonusInfoPrimitive m_StationViewObject;
        [SerializeField] private BonusInfoPrimitive m_TrackViewObject;

        /// <summary>
        /// Rebuilds on every enable, so the list follows the current contents of m_StationList.
        /// </summary>
        private void OnEnable()
        {
            Init();
        }

        private void OnDisable()
        {
            // Removing the entries on disable keeps repeated enable cycles from stacking duplicate
            // entries.
            m_Content.DestroyChildrens();
        }

        private void Init()
        {
            // Clears first so Init never appends to entries left under m_Content.
            m_Content.DestroyChildrens();

            var cachedCounter = m_StationList.Count;

            for (var i = 0; i < cachedCounter; i++)
            {
                var station = m_StationList[i];

                // A station with no clips gets no entry, so empty stations are left out of the
                // credits.
                if (station.AudioClips.Length > 0)
                {
                    var primitive = Instantiate(this.m_StationViewObject, this.m_Content);
                    primitive.SetIcon(station.LogoSprite);
                    primitive.SetLabel(station.Name.ToUpper());

                    foreach (var track in station.AudioClips)
                    {
                        // Track entries are siblings of the station entry, so only their order
                        // under m_Content groups each station's entry with its tracks.
                        var t = Instantiate(this.m_TrackViewObject, this.m_Content);
                        t.SetLabel(track.name);

                        // Four exact, case-sensitive clip names get a fixed label that replaces
                        // the one just set; any other name keeps the clip name.
                        switch (track.name)
                        {
                            case "Def Manic Suave Girls ft Keonna Evans":
                                t.SetLabel("狂躁温文尔雅的女孩基昂纳·埃文斯");
                                break;

                            case "Ema_Grace_-_Check_Them_In":
                                t.SetLabel("让他们进来");
                                break;

                            case "JBlanked_-_Roy":
                                t.SetLabel("罗伊-罗伊");
                                break;

                            case "Monkey_Warhol_-_06_-_Fremdenfuhrer":
                                t.SetLabel("猴子，沃霍尔，06，弗雷姆登福尔");
                                break;
                        }
                    }
                }
            }
        }
    }
}
