/*
 * Chooses commands for mPuppet by overriding hooks of XArmAI_ControllerBase, rolling
 * UnityEngine.Random.Range against fixed cutoffs and queueing strings with SendCommand. Each
 * else-if branch draws its own roll, so at most one move per chain is queued. The recovery hook
 * also reads mStateLength, and the attack-startup hook tries a triceps trap on every NORMAL_MODE
 * call. Grapples and several strikes are closed while mIsDiaperDude is true.
 */
using System;
using UnityEngine;

public class XArmAI_JamesCordrey : XArmAI_ControllerBase {

    protected override void OpponentAttacking() {
        if (mPuppet.currentState.stateType == XArmPuppetState.STATE_ATTACKING) {
            SendCommand(XArmCommands.COMMAND_BLOCK);
            return;
        }
    }

    protected override void OpponentAttackRecovering() {
        if (mPuppet.currentState.stateType == XArmPuppetState.STATE_ATTACKING) {
            // There is no return here, so the attack rolls below still run after BLANK.
            SendCommand(XArmCommands.COMMAND_BLANK);
        }
        // && short-circuits, so while mStateLength is 40 or less no roll is drawn and control
        // moves on to the jab. Above 40, a 3% roll (97..99) picks the uppercut.
        if (mStateLength > 40 && UnityEngine.Random.Range(0, 100) > 96) {
            SendCommand(XArmCommands.COMMAND_UPPERCUT);
            SendCommand(XArmCommands.COMMAND_BLANK);
        }
       else if (UnityEngine.Random.Range(0, 100) > 97) {
            SendCommand(XArmCommands.COMMAND_JAB);
            SendCommand(XArmCommands.COMMAND_BLANK);
        }
        else if (UnityEngine.Random.Range(0, 100) > 98) {
            SendCommand(XArmCommands.COMMAND_UPPERCUT);
            SendCommand(XArmCommands.COMMAND_BLANK);
        }
        else if (UnityEngine.Random.Range(0, 100) >= 99 && mXArmOpponent.health < 30 && mIsDiaperDude == false) {
            // The pin needs a 1% roll, opponent health under 30 and mIsDiaperDude false.
            SendCommand(XArmCommands.COMMAND_PINATTEMPT);
        }
        else if (UnityEngine.Random.Range(0, 200) >= 199 && mIsDiaperDude == false) {
            // Range(0, 200) >= 199 passes only on 199: 0.5% on its own, and lower once earlier
            // branches take their share.
            SendCommand(XArmCommands.COMMAND_FISTCHOKE_ATTEMPT);
            SendCommand(XArmCommands.COMMAND_BLANK);
        }
    }

    protected override void OpponentBlocking() {
        if (UnityEngine.Random.Range(0, 100) > 98 && mBlockCount > 50) {
            SendCommand(XArmCommands.COMMAND_JAB);
            SendCommand(XArmCommands.COMMAND_BLANK);
        }
        else if (mBlockCount > (80 - mOpponentLevel * 2) && UnityEngine.Random.Range(0, 100) > 98 && mIsDiaperDude == false) {
            // mBlockCount is tested first, so this branch's roll is drawn only once the count
            // exceeds 80 - 2 * mOpponentLevel, which means 81 or more blocks at level 0.
            SendCommand(XArmCommands.COMMAND_FISTCHOKE_ATTEMPT);
            SendCommand(XArmCommands.COMMAND_BLANK);
        }
    }

    protected override void OpponentIdling() {

        // At mPunchingFrequency 80 the gate passes on 81..99, 19% of calls; a value of 99 or more
        // shuts it.
        if (UnityEngine.Random.Range(0, 100) > mPunchingFrequency) {
            if (UnityEngine.Random.Range(0, 100) > 95) {
                SendCommand(XArmCommands.COMMAND_JAB);
                SendCommand(XArmCommands.COMMAND_BLANK);
            }
            else if (UnityEngine.Random.Range(0, 100) > 97) {
                SendCommand(XArmCommands.COMMAND_SHINSTRIKE);
                SendCommand(XArmCommands.COMMAND_BLANK);
            }
            else if (UnityEngine.Random.Range(0, 100) > 97 && mIsDiaperDude == false) {
                // Branches guarded by mIsDiaperDude == false still draw their roll, then fall
                // through to the next move when the flag is set.
                SendCommand(XArmCommands.COMMAND_KNEESTRIKE);
                SendCommand(XArmCommands.COMMAND_BLANK);
            }
            else if (UnityEngine.Random.Range(0, 100) > 97) {
                SendCommand(XArmCommands.COMMAND_HOOK);
                SendCommand(XArmCommands.COMMAND_BLANK);
            }
            else if (UnityEngine.Random.Range(0, 100) > 98) {
                SendCommand(XArmCommands.COMMAND_CROSS);
                SendCommand(XArmCommands.COMMAND_BLANK);
            }
            else if (UnityEngine.Random.Range(0, 100) > 98 && mIsDiaperDude == false) {
                SendCommand(XArmCommands.COMMAND_COLLARTIE);
                SendCommand(XArmCommands.COMMAND_BLANK);
            }
            else if (UnityEngine.Random.Range(0, 100) > 98 && mIsDiaperDude == false) {
                SendCommand(XArmCommands.COMMAND_UPPERCUT);
                SendCommand(XArmCommands.COMMAND_BLANK);
            }
            else if (UnityEngine.Random.Range(0, 100) > 98 && mIsDiaperDude == false) {
                SendCommand(XArmCommands.COMMAND_FISTCHOKE_ATTEMPT);
                SendCommand(XArmCommands.COMMAND_BLANK);
            }
        }
    }

    protected override void PuppetJabbing() {
        base.PuppetJabbing();
        // Base behaviour runs first; >= 99 gives a 1% uppercut, then > 97 a 2% jab.
        if (UnityEngine.Random.Range(0, 100) >= 99) {
            SendCommand(XArmCommands.COMMAND_UPPERCUT);
            SendCommand(XArmCommands.COMMAND_BLANK);
        }
        else if (UnityEngine.Random.Range(0, 100) > 97) {
            SendCommand(XArmCommands.COMMAND_JAB);
            SendCommand(XArmCommands.COMMAND_BLANK);
        }
    }

    protected override void OpponentAttackStartup() {

        // There is no roll: every NORMAL_MODE call queues a triceps trap attempt and BLOCK, then
        // carries on to the checks below.
        if (mMode == NORMAL_MODE) {
            SendCommand(XArmCommands.COMMAND_TRICEPSTRAP_ATTEMPT);
            SendCommand(XArmCommands.COMMAND_BLOCK);
        }

        if (mPuppet.currentState.stateType == XArmPuppetState.STATE_ATTACKING) {
            SendCommand(XArmCommands.COMMAND_BLOCK);
            return;
        }
        if (UnityEngine.Random.Range(0, 100) > mBlockingFrequency) {
            // Rolls of 23..49 out of 0..49 block (54%); rolls of 0..22 dodge toward the side set
            // by the attack direction.
            if (UnityEngine.Random.Range(0, 50) > 22) {
                SendCommand(XArmCommands.COMMAND_BLOCK);
            }
            else {
                // Throws InvalidCastException unless the opponent's current state is an
                // XArmAttackState.
                XArmAttackState state = (XArmAttackState)mOpponent.currentState;
                if (state.direction == XArmFrame_Attack.DIRECTION_BACKHAND) {
                    SendCommand(XArmCommands.COMMAND_DODGELEFT);
                    SendCommand(XArmCommands.COMMAND_BLANK);
                    return;
                }
                else if (state.direction == XArmFrame_Attack.DIRECTION_FOREHAND) {
                    SendCommand(XArmCommands.COMMAND_DODGERIGHT);
                    SendCommand(XArmCommands.COMMAND_BLANK);
                    return;
                }
                else {
                    SendCommand(XArmCommands.COMMAND_DODGE);
                    SendCommand(XArmCommands.COMMAND_BLANK);
                    return;
                }
            }
        }
    }

    protected override void OpponentStunned() {
        // Non-idle puppet states get BLANK.
        if (mPuppet.currentState.stateType != XArmPuppetState.STATE_IDLE) {
            SendCommand(XArmCommands.COMMAND_BLANK);
        }
    }
}
