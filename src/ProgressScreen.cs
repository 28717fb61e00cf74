/*
 * Fills text labels with a star-by-star progress readout for the save slot in GameData.file. In
 * Start, the slot character 'A' to 'D' picks one set of SaveData fields, and each bool array
 * becomes a string with one character per entry, "*" for true and "-" for false, written to the
 * label of the same name. Three single bool flags per slot each become a one-character label. The
 * labels are written only once, so progress gained while this component is alive is not shown
 * until a new instance starts.
 */
using UnityEngine;
using TMPro;

/// <summary>
/// A MonoBehaviour with only Start, so the readout is computed once, when the component first runs,
/// and never on later frames.
/// </summary>
public class ProgressScreen : MonoBehaviour
{
    /// <summary>
    /// Labels for the per-level star arrays; each gets as many characters as its array has entries.
    /// An unassigned label makes Start throw when it reaches it, and every label handled after it
    /// in the same case keeps its scene text.
    /// </summary>
    public TextMeshProUGUI bobStars;
    public TextMeshProUGUI wfStars;
    public TextMeshProUGUI jrbStars;
    public TextMeshProUGUI ccmStars;
    public TextMeshProUGUI bbhStars;
    public TextMeshProUGUI hmcStars;
    public TextMeshProUGUI lllStars;
    public TextMeshProUGUI sslStars;
    public TextMeshProUGUI dddStars;
    public TextMeshProUGUI wdwStars;
    public TextMeshProUGUI thiStars;
    public TextMeshProUGUI ttmStars;
    public TextMeshProUGUI slStars;
    public TextMeshProUGUI rrStars;
    public TextMeshProUGUI ttcStars;
    /// <summary>
    /// These three labels always show exactly one character, since they come from single bool flags
    /// rather than arrays.
    /// </summary>
    public TextMeshProUGUI darkWorldStar;
    public TextMeshProUGUI fireSeaStar;
    public TextMeshProUGUI skyStar;

    // Start is called before the first frame update
    void Start()
    {
        // GameData.file holds a slot letter; any value other than 'A', 'B', 'C' or 'D' matches no
        // case, so nothing is written and every label keeps the text it had in the scene. The four
        // cases run the same steps on different SaveData fields, so a change to the format must be
        // made in all four.
        switch (GameData.file)
        {
            // Slot A reads only the a-prefixed SaveData fields.
            case 'A':
                // Starting from an empty string means an empty array yields an empty label rather
                // than leaving the old text in place.
                string bobStarsANS = "";

                // foreach walks the array from index 0 upward, so the first entry becomes the
                // leftmost character; a null array would throw here and leave this and every later
                // label in the case unset.
                foreach (bool star in SaveData.aBobStars) 
                {
                    // Example: entries {true, false, true, true} append "*", "-", "*", "*" in
                    // turn, giving "*-**".
                    if (star) { bobStarsANS += "*"; }
                    else { bobStarsANS += "-"; }
                }

                // The label is overwritten, not appended to, and since Start runs before the first
                // frame update, the first frame drawn already shows this text.
                bobStars.text = bobStarsANS;

                // Each following block repeats the same build with its own local string, so one
                // array's result never leaks into the next label.
                string wfStarsANS = "";

                foreach (bool star in SaveData.aWfStars)
                {
                    if (star) { wfStarsANS += "*"; }
                    else { wfStarsANS += "-"; }
                }

                // Labels are assigned in this fixed order; if one step throws, the labels above it
                // are already updated and the ones below are not.
                wfStars.text = wfStarsANS;

                string jrbStarsANS = "";

                foreach (bool star in SaveData.aJrbStars)
                {
                    if (star) { jrbStarsANS += "*"; }
                    else { jrbStarsANS += "-"; }
                }

                // String concatenation creates a new string at each step; only the final string
                // reaches the label.
                jrbStars.text = jrbStarsANS;

                string ccmStarsANS = "";

                foreach (bool star in SaveData.aCcmStars)
                {
                    if (star) { ccmStarsANS += "*"; }
                    else { ccmStarsANS += "-"; }
                }

                ccmStars.text = ccmStarsANS;

                string bbhStarsANS = "";

                foreach (bool star in SaveData.aBbhStars)
                {
                    if (star) { bbhStarsANS += "*"; }
                    else { bbhStarsANS += "-"; }
                }

                bbhStars.text = bbhStarsANS;

                string hmcStarsANS = "";

                foreach (bool star in SaveData.aHmcStars)
                {
                    if (star) { hmcStarsANS += "*"; }
                    else { hmcStarsANS += "-"; }
                }

                hmcStars.text = hmcStarsANS;

                string lllStarsANS = "";

                foreach (bool star in SaveData.aLllStars)
                {
                    if (star) { lllStarsANS += "*"; }
                    else { lllStarsANS += "-"; }
                }

                // Nothing ties a label to its array beyond the field used in each block, so
                // swapping two references swaps the rows shown.
                lllStars.text = lllStarsANS;

                string sslStarsANS = "";

                foreach (bool star in SaveData.aSslStars)
                {
                    if (star) { sslStarsANS += "*"; }
                    else { sslStarsANS += "-"; }
                }

                sslStars.text = sslStarsANS;

                string dddStarsANS = "";

                foreach (bool star in SaveData.aDddStars)
                {
                    if (star) { dddStarsANS += "*"; }
                    else { dddStarsANS += "-"; }
                }

                // "*" and "-" are the only symbols produced; changing them means editing every
                // loop and flag line in all four cases.
                dddStars.text = dddStarsANS;

                string wdwStarsANS = "";

                foreach (bool star in SaveData.aWdwStars)
                {
                    if (star) { wdwStarsANS += "*"; }
                    else { wdwStarsANS += "-"; }
                }

                wdwStars.text = wdwStarsANS;

                string thiStarsANS = "";

                foreach (bool star in SaveData.aThiStars)
                {
                    if (star) { thiStarsANS += "*"; }
                    else { thiStarsANS += "-"; }
                }

                thiStars.text = thiStarsANS;

                string ttmStarsANS = "";

                foreach (bool star in SaveData.aTtmStars)
                {
                    if (star) { ttmStarsANS += "*"; }
                    else { ttmStarsANS += "-"; }
                }

                ttmStars.text = ttmStarsANS;

                string slStarsANS = "";

                foreach (bool star in SaveData.aSlStars)
                {
                    if (star) { slStarsANS += "*"; }
                    else { slStarsANS += "-"; }
                }

                slStars.text = slStarsANS;

                string rrStarsANS = "";

                foreach (bool star in SaveData.aRrStars)
                {
                    if (star) { rrStarsANS += "*"; }
                    else { rrStarsANS += "-"; }
                }

                rrStars.text = rrStarsANS;

                string ttcStarsANS = "";

                // Example: an array of seven false entries yields "-------", a row of dashes only.
                foreach (bool star in SaveData.aTtcStars)
                {
                    if (star) { ttcStarsANS += "*"; }
                    else { ttcStarsANS += "-"; }
                }

                ttcStars.text = ttcStarsANS;

                // The three flags use if/else instead of a loop because each is a single bool;
                // true shows "*", false shows "-".
                if (SaveData.aBitdwStar) { darkWorldStar.text = "*"; } else { darkWorldStar.text = "-"; }
                if (SaveData.aBitfsStar) { fireSeaStar.text = "*"; } else { fireSeaStar.text = "-"; }
                if (SaveData.aBitsStar) { skyStar.text = "*"; } else { skyStar.text = "-"; }

                // break ends slot A here; C# rejects falling through into case 'B' after
                // statements.
                break;

            // Slot B mirrors slot A step for step, reading the b-prefixed SaveData fields instead.
            case 'B':
                // Locals carry the slot letter in their names because all switch sections share
                // one declaration scope, where a repeated name would not compile.
                string bobStarsBNS = "";

                // Example: bBobStars of {false, false, true} gives "--*".
                foreach (bool star in SaveData.bBobStars)
                {
                    if (star) { bobStarsBNS += "*"; }
                    else { bobStarsBNS += "-"; }
                }

                // Only the text changes; label layout, colour and visibility stay as set in the
                // scene.
                bobStars.text = bobStarsBNS;

                string wfStarsBNS = "";

                foreach (bool star in SaveData.bWfStars)
                {
                    if (star) { wfStarsBNS += "*"; }
                    else { wfStarsBNS += "-"; }
                }

                wfStars.text = wfStarsBNS;

                string jrbStarsBNS = "";

                foreach (bool star in SaveData.bJrbStars)
                {
                    if (star) { jrbStarsBNS += "*"; }
                    else { jrbStarsBNS += "-"; }
                }

                jrbStars.text = jrbStarsBNS;

                string ccmStarsBNS = "";

                foreach (bool star in SaveData.bCcmStars)
                {
                    if (star) { ccmStarsBNS += "*"; }
                    else { ccmStarsBNS += "-"; }
                }

                ccmStars.text = ccmStarsBNS;

                string bbhStarsBNS = "";

                foreach (bool star in SaveData.bBbhStars)
                {
                    if (star) { bbhStarsBNS += "*"; }
                    else { bbhStarsBNS += "-"; }
                }

                bbhStars.text = bbhStarsBNS;

                string hmcStarsBNS = "";

                foreach (bool star in SaveData.bHmcStars)
                {
                    if (star) { hmcStarsBNS += "*"; }
                    else { hmcStarsBNS += "-"; }
                }

                hmcStars.text = hmcStarsBNS;

                string lllStarsBNS = "";

                foreach (bool star in SaveData.bLllStars)
                {
                    if (star) { lllStarsBNS += "*"; }
                    else { lllStarsBNS += "-"; }
                }

                lllStars.text = lllStarsBNS;

                string sslStarsBNS = "";

                foreach (bool star in SaveData.bSslStars)
                {
                    if (star) { sslStarsBNS += "*"; }
                    else { sslStarsBNS += "-"; }
                }

                // Example: bSslStars holding a single true entry gives "*", a one-character label.
                sslStars.text = sslStarsBNS;

                string dddStarsBNS = "";

                foreach (bool star in SaveData.bDddStars)
                {
                    if (star) { dddStarsBNS += "*"; }
                    else { dddStarsBNS += "-"; }
                }

                dddStars.text = dddStarsBNS;

                string wdwStarsBNS = "";

                foreach (bool star in SaveData.bWdwStars)
                {
                    if (star) { wdwStarsBNS += "*"; }
                    else { wdwStarsBNS += "-"; }
                }

                wdwStars.text = wdwStarsBNS;

                string thiStarsBNS = "";

                foreach (bool star in SaveData.bThiStars)
                {
                    if (star) { thiStarsBNS += "*"; }
                    else { thiStarsBNS += "-"; }
                }

                thiStars.text = thiStarsBNS;

                string ttmStarsBNS = "";

                foreach (bool star in SaveData.bTtmStars)
                {
                    if (star) { ttmStarsBNS += "*"; }
                    else { ttmStarsBNS += "-"; }
                }

                ttmStars.text = ttmStarsBNS;

                string slStarsBNS = "";

                foreach (bool star in SaveData.bSlStars)
                {
                    if (star) { slStarsBNS += "*"; }
                    else { slStarsBNS += "-"; }
                }

                slStars.text = slStarsBNS;

                string rrStarsBNS = "";

                foreach (bool star in SaveData.bRrStars)
                {
                    if (star) { rrStarsBNS += "*"; }
                    else { rrStarsBNS += "-"; }
                }

                rrStars.text = rrStarsBNS;

                string ttcStarsBNS = "";

                foreach (bool star in SaveData.bTtcStars)
                {
                    if (star) { ttcStarsBNS += "*"; }
                    else { ttcStarsBNS += "-"; }
                }

                ttcStars.text = ttcStarsBNS;

                // The flag names differ from the label names (darkWorldStar takes the Bitdw flag,
                // fireSeaStar Bitfs, skyStar Bits), so keep these pairings if fields are renamed.
                if (SaveData.bBitdwStar) { darkWorldStar.text = "*"; } else { darkWorldStar.text = "-"; }
                if (SaveData.bBitfsStar) { fireSeaStar.text = "*"; } else { fireSeaStar.text = "-"; }
                if (SaveData.bBitsStar) { skyStar.text = "*"; } else { skyStar.text = "-"; }

                break;

            // Slot C runs the same conversion over the c-prefixed fields; its output depends only
            // on slot C data, whatever the other slots hold.
            case 'C':
                string bobStarsCNS = "";

                // Each array's length, not a fixed count, sets the label's length, so arrays of
                // different sizes give strings of different lengths.
                foreach (bool star in SaveData.cBobStars)
                {
                    if (star) { bobStarsCNS += "*"; }
                    else { bobStarsCNS += "-"; }
                }

                bobStars.text = bobStarsCNS;

                string wfStarsCNS = "";

                foreach (bool star in SaveData.cWfStars)
                {
                    if (star) { wfStarsCNS += "*"; }
                    else { wfStarsCNS += "-"; }
                }

                // Each label reflects one array only; there is no total across arrays or across
                // slots.
                wfStars.text = wfStarsCNS;

                string jrbStarsCNS = "";

                foreach (bool star in SaveData.cJrbStars)
                {
                    if (star) { jrbStarsCNS += "*"; }
                    else { jrbStarsCNS += "-"; }
                }

                jrbStars.text = jrbStarsCNS;

                string ccmStarsCNS = "";

                foreach (bool star in SaveData.cCcmStars)
                {
                    if (star) { ccmStarsCNS += "*"; }
                    else { ccmStarsCNS += "-"; }
                }

                ccmStars.text = ccmStarsCNS;

                string bbhStarsCNS = "";

                foreach (bool star in SaveData.cBbhStars)
                {
                    if (star) { bbhStarsCNS += "*"; }
                    else { bbhStarsCNS += "-"; }
                }

                bbhStars.text = bbhStarsCNS;

                string hmcStarsCNS = "";

                foreach (bool star in SaveData.cHmcStars)
                {
                    if (star) { hmcStarsCNS += "*"; }
                    else { hmcStarsCNS += "-"; }
                }

                hmcStars.text = hmcStarsCNS;

                string lllStarsCNS = "";

                foreach (bool star in SaveData.cLllStars)
                {
                    if (star) { lllStarsCNS += "*"; }
                    else { lllStarsCNS += "-"; }
                }

                lllStars.text = lllStarsCNS;

                string sslStarsCNS = "";

                foreach (bool star in SaveData.cSslStars)
                {
                    if (star) { sslStarsCNS += "*"; }
                    else { sslStarsCNS += "-"; }
                }

                sslStars.text = sslStarsCNS;

                string dddStarsCNS = "";

                foreach (bool star in SaveData.cDddStars)
                {
                    if (star) { dddStarsCNS += "*"; }
                    else { dddStarsCNS += "-"; }
                }

                dddStars.text = dddStarsCNS;

                string wdwStarsCNS = "";

                foreach (bool star in SaveData.cWdwStars)
                {
                    if (star) { wdwStarsCNS += "*"; }
                    else { wdwStarsCNS += "-"; }
                }

                wdwStars.text = wdwStarsCNS;

                string thiStarsCNS = "";

                foreach (bool star in SaveData.cThiStars)
                {
                    if (star) { thiStarsCNS += "*"; }
                    else { thiStarsCNS += "-"; }
                }

                thiStars.text = thiStarsCNS;

                string ttmStarsCNS = "";

                foreach (bool star in SaveData.cTtmStars)
                {
                    if (star) { ttmStarsCNS += "*"; }
                    else { ttmStarsCNS += "-"; }
                }

                ttmStars.text = ttmStarsCNS;

                string slStarsCNS = "";

                foreach (bool star in SaveData.cSlStars)
                {
                    if (star) { slStarsCNS += "*"; }
                    else { slStarsCNS += "-"; }
                }

                slStars.text = slStarsCNS;

                string rrStarsCNS = "";

                foreach (bool star in SaveData.cRrStars)
                {
                    if (star) { rrStarsCNS += "*"; }
                    else { rrStarsCNS += "-"; }
                }

                rrStars.text = rrStarsCNS;

                string ttcStarsCNS = "";

                foreach (bool star in SaveData.cTtcStars)
                {
                    if (star) { ttcStarsCNS += "*"; }
                    else { ttcStarsCNS += "-"; }
                }

                ttcStars.text = ttcStarsCNS;

                // A slot whose flags are all false shows "-" on each of the three flag labels
                // rather than leaving them blank.
                if (SaveData.cBitdwStar) { darkWorldStar.text = "*"; } else { darkWorldStar.text = "-"; }
                if (SaveData.cBitfsStar) { fireSeaStar.text = "*"; } else { fireSeaStar.text = "-"; }
                if (SaveData.cBitsStar) { skyStar.text = "*"; } else { skyStar.text = "-"; }

                break;

            // Slot D is the last case; there is no default branch, so an unknown slot simply does
            // nothing.
            case 'D':
                string bobStarsDNS = "";

                // Example: dWfStars of {true, true, true, true, true} gives "*****".
                foreach (bool star in SaveData.dBobStars)
                {
                    if (star) { bobStarsDNS += "*"; }
                    else { bobStarsDNS += "-"; }
                }

                bobStars.text = bobStarsDNS;

                string wfStarsDNS = "";

                foreach (bool star in SaveData.dWfStars)
                {
                    if (star) { wfStarsDNS += "*"; }
                    else { wfStarsDNS += "-"; }
                }

                wfStars.text = wfStarsDNS;

                string jrbStarsDNS = "";

                foreach (bool star in SaveData.dJrbStars)
                {
                    if (star) { jrbStarsDNS += "*"; }
                    else { jrbStarsDNS += "-"; }
                }

                jrbStars.text = jrbStarsDNS;

                string ccmStarsDNS = "";

                foreach (bool star in SaveData.dCcmStars)
                {
                    if (star) { ccmStarsDNS += "*"; }
                    else { ccmStarsDNS += "-"; }
                }

                ccmStars.text = ccmStarsDNS;

                string bbhStarsDNS = "";

                foreach (bool star in SaveData.dBbhStars)
                {
                    if (star) { bbhStarsDNS += "*"; }
                    else { bbhStarsDNS += "-"; }
                }

                bbhStars.text = bbhStarsDNS;

                string hmcStarsDNS = "";

                foreach (bool star in SaveData.dHmcStars)
                {
                    if (star) { hmcStarsDNS += "*"; }
                    else { hmcStarsDNS += "-"; }
                }

                hmcStars.text = hmcStarsDNS;

                string lllStarsDNS = "";

                foreach (bool star in SaveData.dLllStars)
                {
                    if (star) { lllStarsDNS += "*"; }
                    else { lllStarsDNS += "-"; }
                }

                lllStars.text = lllStarsDNS;

                string sslStarsDNS = "";

                foreach (bool star in SaveData.dSslStars)
                {
                    if (star) { sslStarsDNS += "*"; }
                    else { sslStarsDNS += "-"; }
                }

                sslStars.text = sslStarsDNS;

                string dddStarsDNS = "";

                foreach (bool star in SaveData.dDddStars)
                {
                    if (star) { dddStarsDNS += "*"; }
                    else { dddStarsDNS += "-"; }
                }

                dddStars.text = dddStarsDNS;

                string wdwStarsDNS = "";

                foreach (bool star in SaveData.dWdwStars)
                {
                    if (star) { wdwStarsDNS += "*"; }
                    else { wdwStarsDNS += "-"; }
                }

                wdwStars.text = wdwStarsDNS;

                string thiStarsDNS = "";

                foreach (bool star in SaveData.dThiStars)
                {
                    if (star) { thiStarsDNS += "*"; }
                    else { thiStarsDNS += "-"; }
                }

                thiStars.text = thiStarsDNS;

                string ttmStarsDNS = "";

                foreach (bool star in SaveData.dTtmStars)
                {
                    if (star) { ttmStarsDNS += "*"; }
                    else { ttmStarsDNS += "-"; }
                }

                ttmStars.text = ttmStarsDNS;

                string slStarsDNS = "";

                foreach (bool star in SaveData.dSlStars)
                {
                    if (star) { slStarsDNS += "*"; }
                    else { slStarsDNS += "-"; }
                }

                slStars.text = slStarsDNS;

                string rrStarsDNS = "";

                foreach (bool star in SaveData.dRrStars)
                {
                    if (star) { rrStarsDNS += "*"; }
                    else { rrStarsDNS += "-"; }
                }

                // Arrays are only read here; this component changes no SaveData field.
                rrStars.text = rrStarsDNS;

                string ttcStarsDNS = "";

                foreach (bool star in SaveData.dTtcStars)
                {
                    if (star) { ttcStarsDNS += "*"; }
                    else { ttcStarsDNS += "-"; }
                }

                ttcStars.text = ttcStarsDNS;

                // These three writes come last in the case, so they are skipped if any array above
                // throws.
                if (SaveData.dBitdwStar) { darkWorldStar.text = "*"; } else { darkWorldStar.text = "-"; }
                if (SaveData.dBitfsStar) { fireSeaStar.text = "*"; } else { fireSeaStar.text = "-"; }
                if (SaveData.dBitsStar) { skyStar.text = "*"; } else { skyStar.text = "-"; }

                // After this break Start returns; no other method in the class touches the labels.
                break;
        }
    }
}
