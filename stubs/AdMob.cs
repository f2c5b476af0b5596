// Stand-in for the AdMob ad plug-in (AdMobUIManager, AdMobAndroidEventListener): ad services are not rebuilt;
// the scripts only hold these types, so they are empty behaviours.
using UnityEngine;

public class AdMobUIManager : MonoBehaviour { }

public class AdMobAndroidEventListener : MonoBehaviour { }
