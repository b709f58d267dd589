/*
 * Callback signatures for ad outcomes and yes/no dialog answers.
 */
using UnityEngine;
using GalvaNor.AdMob;

namespace GalvaNor.Common.Interface
{
    public delegate void AdCallbackDelegate(AdResult result);
    public delegate void DialogCallbackDelegate(bool yesClicked);
}
