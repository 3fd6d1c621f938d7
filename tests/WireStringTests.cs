/*
 * Serializes player and game-mode state to strings and parses them back, checking that values
 * survive the round trip. A round trip is judged by the parsed fields and by re-serializing the
 * parsed object to the same string. Malformed player strings must parse to null, not to a partial
 * object.
 */
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>Issue 2 item 6: the wire strings go back through their own parsers unchanged.</summary>
    public class WireStringTests : HostTest
    {
        [Fact]
        public void PlayerInfoRoundTripsAndABadStringGivesNull()
        {
            PlayerInfo info = new PlayerInfo("p7", "Bob");
            info.mPosition = new Vector3(1.5f, -2f, 30.2f);
            info.mTeam = TeamType.Robber;
            info.mSkinName = "Skin_12";
            info.mKillNum = 4;
            info.mBodyRotation = new Quaternion(0f, 0.092023015f, 0f, 0.99575686f);
            string wire = PlayerInfo.PlayerInfoToString(info);

            PlayerInfo back = PlayerInfo.StringToPlayerInfo(wire);
            // The rotation components are compared exactly, so the string must keep full float
            // precision.
            Assert.Equal(0.092023015f, back.mBodyRotation.y);
            Assert.Equal(0.99575686f, back.mBodyRotation.w);
            // Vector3.ToString rounds to one decimal, so this checks the position's shape rather
            // than exact bits.
            Assert.Equal("(1.5, -2.0, 30.2)", back.mPosition.ToString());
            Assert.Equal(TeamType.Robber, back.mTeam);
            Assert.Equal("Skin_12", back.mSkinName);
            // Re-serializing must reproduce the wire byte for byte, including fields not asserted
            // above, such as the kill count.
            Assert.Equal(wire, PlayerInfo.PlayerInfoToString(back));

            Assert.Null(PlayerInfo.StringToPlayerInfo("100_1_0"));                  // too few fields
            Assert.Null(PlayerInfo.StringToPlayerInfo("x" + wire.Substring(1)));      // hp not a number
            Assert.Null(PlayerInfo.StringToPlayerInfo(wire.Replace("(1.5", "1.5"))); // position without '('
        }

        [Fact]
        public void ModeInfoRoundTripsInStrongholdAndKillingCompetition()
        {
            CNRModeInfo sh = new CNRModeInfo(GrowthGameModeTag.tStronghold);
            sh.mStrongholdInfo.holdState_1 = StrongholdHoldState.robberHold;
            sh.mStrongholdInfo.holdState_2 = StrongholdHoldState.copHold;
            sh.mStrongholdInfo.useState_2 = StrongholdUseState.InUse;
            sh.mStrongholdInfo.StrongholdNum = 2;
            sh.mStrongholdInfo.copResource = 412;
            sh.mStrongholdInfo.robberResource = 37;
            CNRModeInfo shBack = new CNRModeInfo(GrowthGameModeTag.tStronghold);
            // Parsing reports success with true. A fresh stronghold-mode object is the target, so
            // every field shown comes from the string.
            Assert.True(shBack.ParseStringToModeInfo(sh.ParseModeInfoToString()));
            // The fixed expected string makes the test fail if the field order or the number of
            // fields changes.
            Assert.Equal("1_0_0_1_2_412_37", shBack.ParseModeInfoToString());

            CNRModeInfo kc = new CNRModeInfo(GrowthGameModeTag.tKillingCompetition);
            kc.mKillingCompetitionInfo.copKilling = 12;
            kc.mKillingCompetitionInfo.robberKilling = 7;
            CNRModeInfo kcBack = new CNRModeInfo(GrowthGameModeTag.tKillingCompetition);
            // The return value is not checked here. Only the two kill counts must come back.
            kcBack.ParseStringToModeInfo(kc.ParseModeInfoToString());
            Assert.Equal(12, kcBack.mKillingCompetitionInfo.copKilling);
            Assert.Equal(7, kcBack.mKillingCompetitionInfo.robberKilling);
        }
    }
}
