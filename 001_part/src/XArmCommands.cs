/// <summary>
/// Holds the string commands that the AI controllers queue through SendCommand, as public const
/// fields so they can be compared or used as switch case labels. The value of each constant, not
/// its name, is what gets sent. Because they are const, the values are compiled into every
/// referencing assembly, so changing one means rebuilding those callers. The four submissions (fist
/// choke, arm bar, neck crank, triceps trap) each have an attempt, offensive and defensive loops,
/// and offensive and defensive transitions in and out.
/// </summary>
public class XArmCommands : BaseScriptable {

    /// <summary>
    /// The AI classes queue this after most strikes, and send it alone when the puppet is not idle
    /// in their stunned hooks.
    /// </summary>
    public const string COMMAND_BLANK = "blank";

    /// <summary>
    /// The AI classes pick one of these three dodges from the opponent's attack direction.
    /// </summary>
    public const string COMMAND_DODGE = "dodge";
    public const string COMMAND_DODGELEFT = "dodgeLeft";
    public const string COMMAND_DODGERIGHT = "dodgeRiht";

    public const string COMMAND_HOOK = "hook";
    /// <summary>
    /// COMMAND_NECKCRANK is a separate value from COMMAND_NECKCRANK_ATTEMPT below; the idle chain
    /// of XArmAI_HomerMoore sends this one.
    /// </summary>
    public const string COMMAND_NECKCRANK = "neckCrank";
    public const string COMMAND_KNIFEHAND = "knifeHand";
    public const string COMMAND_JAB = "jab";
    public const string COMMAND_REVERSEELBOWSMASH = "reverseElbowSmash";
    public const string COMMAND_SKYSCRAPER = "skyScraper";
    public const string COMMAND_FOOTKICK = "footKick";
    public const string COMMAND_SHINSTRIKE = "shinStrike";
    public const string COMMAND_KNEESTRIKE = "kneeStrike";
    public const string COMMAND_MEETANDGREET = "meetAndGreet";
    public const string COMMAND_COLLARTIE = "collarTie";

    public const string COMMAND_FISTCHOKE_ATTEMPT = "fistChokeAttempt";
    public const string COMMAND_FISTCHOKE_OFFENSIVE_LOOP = "fistChokeOffensiveLoop";
    public const string COMMAND_FISTCHOKE_DEFENSIVE_LOOP = "fistChokeDefensiveLoop";
    public const string COMMAND_FISTCHOKE_OFFENSIVE_TRANSITIONIN = "fistChokeOffensiveTransitionIn";
    public const string COMMAND_FISTCHOKE_DEFENSIVE_TRANSITIONIN  = "fistChokeDefensiveTransitionIn";
    public const string COMMAND_FISTCHOKE_OFFENSIVE_TRANSITIONOUT = "fistChokeOffensiveTransitionOut";
    public const string COMMAND_FISTCHOKE_DEFENSIVE_TRANSITIONOUT = "fistChokeDefensiveTransitionOut";

    public const string COMMAND_ARMBAR_ATTEMPT = "armBarChokeAttempt";
    public const string COMMAND_ARMBAR_OFFENSIVE_LOOP = "armBarChokeOffenseLoop";
    public const string COMMAND_ARMBAR_DEFENSIVE_LOOP = "armBarChokeDefenseLoop";
    public const string COMMAND_ARMBAR_OFFENSIVE_TRANSITIONIN = "armBarChokeInOffense";
    public const string COMMAND_ARMBAR_DEFENSIVE_TRANSITIONIN = "armBarChokeInDefense";
    public const string COMMAND_ARMBAR_OFFENSIVE_TRANSITIONOUT = "armBarChokeOutOffense";
    public const string COMMAND_ARMBAR_DEFENSIVE_TRANSITIONOUT = "armBarChokeOutDefense";

    public const string COMMAND_NECKCRANK_ATTEMPT = "neckCrankChokeAttempt";
    public const string COMMAND_NECKCRANK_OFFENSIVE_LOOP = "neckCrankChokeOffenseLoop";
    public const string COMMAND_NECKCRANK_DEFENSIVE_LOOP = "neckCrankChokeDefenseLoop";
    public const string COMMAND_NECKCRANK_OFFENSIVE_TRANSITIONIN = "neckCrankChokeInOffense";
    public const string COMMAND_NECKCRANK_DEFENSIVE_TRANSITIONIN = "neckCrankChokeInDefense";
    public const string COMMAND_NECKCRANK_OFFENSIVE_TRANSITIONOUT = "neckCrankChokeOutOffense";
    public const string COMMAND_NECKCRANK_DEFENSIVE_TRANSITIONOUT = "neckCrankChokeOutDefense";

    /// <summary>
    /// The AI classes send the triceps trap attempt immediately followed by COMMAND_BLOCK from
    /// their OpponentAttackStartup hooks.
    /// </summary>
    public const string COMMAND_TRICEPSTRAP_ATTEMPT = "tricepsTrapChokeAttempt";
    public const string COMMAND_TRICEPSTRAP_OFFENSIVE_LOOP = "tricepsTrapChokeOffenseLoop";
    public const string COMMAND_TRICEPSTRAP_DEFENSIVE_LOOP = "tricepsTrapChokeDefenseLoop";
    public const string COMMAND_TRICEPSTRAP_OFFENSIVE_TRANSITIONIN = "tricepsTrapChokeInOffense";
    public const string COMMAND_TRICEPSTRAP_DEFENSIVE_TRANSITIONIN = "tricepsTrapChokeInDefense";
    public const string COMMAND_TRICEPSTRAP_OFFENSIVE_TRANSITIONOUT = "tricepsTrapChokeOutOffense";
    public const string COMMAND_TRICEPSTRAP_DEFENSIVE_TRANSITIONOUT = "tricepsTrapChokeOutDefense";



    public const string COMMAND_FOOTTHRUSTKICK = "footThrustKick";
    public const string COMMAND_FOREARMSMASH = "forearmSmash";
    public const string COMMAND_UPPERCUT = "upperCut";
    public const string COMMAND_BACKFIST = "backFist";
    public const string COMMAND_HAMMERFIST = "hammerFist";
    public const string COMMAND_CROSS = "cross";
    public const string COMMAND_COBRASTRIKE = "palmStrike";
    public const string COMMAND_APPROACHTABLE = "approachTable";
    public const string COMMAND_GETINTOPOSITION = "getIntoPosition";
    /// <summary>
    /// BLOCK is the only reply the attacking hooks give while the puppet is itself attacking.
    /// </summary>
    public const string COMMAND_BLOCK = "block";
    public const string COMMAND_WALKIN = "walkin";
    public const string COMMAND_RESET = "reset";
    public const string COMMAND_STANDINGIDLE = "standingIdle";
    public const string COMMAND_ANIMATEDIDLE = "animatedIdle";
    public const string COMMAND_WIN = "win";
    public const string COMMAND_LOSE = "lose";
    public const string COMMAND_WINIDLE = "winIdle";
    public const string COMMAND_LOSEIDLE = "loseIdle";
    public const string COMMAND_PINOFFENSE = "pinOffense";
    public const string COMMAND_PINDEFENSE = "pinDefense";
    public const string COMMAND_INCREASEPIN = "increasePin";
    public const string COMMAND_DECREASEPIN = "decreasePin";
    public const string COMMAND_RELEASEPIN = "releasePin";
    /// <summary>
    /// The AI classes send the pin attempt without a following BLANK, unlike most strikes.
    /// </summary>
    public const string COMMAND_PINATTEMPT = "pinAttempt";





}
