/*
 * Checks that the protocol messages keep their values through protobuf-net serialization, and that
 * their bytes follow the protobuf wire format. RoundTrip and Bytes wrap Serializer over a
 * MemoryStream. Some tests compare the values read back, and others compare raw bytes. The last
 * test builds a profile by hand from Varint, Field and Concat, reads it, and requires the
 * serializer to write exactly those bytes back, which pins the contracts' tag numbers and enum
 * values.
 */
using System.IO;
using ProtoBuf;
using S;
using Xunit;

namespace Tests
{
    public class ProtocolTests
    {
        /// <summary>
        /// Serializes into a fresh stream and reads a new instance back from it. The rewind is
        /// needed because Serialize leaves Position at the end, where Deserialize would find no
        /// fields and return an empty message.
        /// </summary>
        private static T RoundTrip<T>(T value)
        {
            using (var stream = new MemoryStream())
            {
                Serializer.Serialize(stream, value);
                stream.Position = 0;
                return Serializer.Deserialize<T>(stream);
            }
        }

        /// <summary>
        /// ToArray copies the whole written buffer whatever Position is, so the result is exactly
        /// the encoded message. A message with every field at its default gives an empty array.
        /// </summary>
        private static byte[] Bytes<T>(T value)
        {
            using (var stream = new MemoryStream())
            {
                Serializer.Serialize(stream, value);
                return stream.ToArray();
            }
        }

        /// <summary>
        /// Set sub-messages and repeated lists must come back intact. A member that was never set,
        /// here CommandEnergySpend, reads back as null rather than as an empty message.
        /// </summary>
        [Fact]
        public void CommandAndProfileKeepEveryValue()
        {
            var command = new Command
            {
                SerialNumber = 7,
                Timestamp = 636000000000000000,
                CommandSetStyle = new CommandSetStyle { StyleId = "style_2" }
            };
            var readCommand = RoundTrip(command);
            Assert.Equal(7, readCommand.SerialNumber);
            Assert.Equal(636000000000000000, readCommand.Timestamp);
            Assert.Equal("style_2", readCommand.CommandSetStyle.StyleId);
            Assert.Null(readCommand.CommandEnergySpend);

            var state = new SportsmanState { Character = PlayerChar.Woman };
            state.OpenedActions.Add(new BattleActionState { Type = BattleActionType.Null, IsActivated = true });
            state.Levels.Add(new CampaignLevelState { Id = "level_1", EventState = EventState.Passed, PassedCounter = 3 });
            state.QuestState.Add(new QuestState { Id = "quest_1", Completed = 2, RevenueUsed = true, Timestamp = 12345 });
            state.Customization.Add(new CustomizationPartState { Part = CustomizationPart.CustomizationPartLegs, Id = "legs_1", Color = "red" });

            var read = RoundTrip(state);
            Assert.Equal(PlayerChar.Woman, read.Character);
            Assert.True(Assert.Single(read.OpenedActions).IsActivated);
            var level = Assert.Single(read.Levels);
            Assert.Equal(("level_1", EventState.Passed, 3), (level.Id, level.EventState, level.PassedCounter));
            var quest = Assert.Single(read.QuestState);
            Assert.Equal(("quest_1", 2, true, 12345L), (quest.Id, quest.Completed, quest.RevenueUsed, quest.Timestamp));
            var part = Assert.Single(read.Customization);
            Assert.Equal((CustomizationPart.CustomizationPartLegs, "legs_1", "red"), (part.Part, part.Id, part.Color));
        }

        /// <summary>
        /// The serializer skips fields holding their default, so zero numbers, an empty Id and
        /// unset members all encode to no bytes at all. Changing a default, or forcing it to be
        /// written, would make these arrays non-empty.
        /// </summary>
        [Fact]
        public void DefaultValuedFieldsAreNotWritten()
        {
            Assert.Empty(Bytes(new Command()));
            Assert.Empty(Bytes(new Command { SerialNumber = 0, Timestamp = 0 }));
            Assert.Empty(Bytes(new QuestState { Id = "", Completed = 0 }));
        }

        [Fact]
        public void UnknownTagSurvivesReadAndSecondWrite()
        {
            // Tag 6 is not declared by Command: a newer peer's field lands in the extension object.
            var unknownField = new byte[] { (6 << 3) | 0, 42 };
            // The two bytes are the key 48 (tag 6 shifted left by three, with wire type 0 for
            // varint) and the varint 42. Deserialize keeps this unrecognised field in the
            // extension data instead of dropping it.
            Command command;
            using (var stream = new MemoryStream(unknownField))
                command = Serializer.Deserialize<Command>(stream);
            Assert.Equal(42, Extensible.GetValue<int>(command, 6));
            // Changing a declared field and writing the message again must re-emit the stored
            // field, so a second read still finds 42 under tag 6.
            command.SerialNumber = 1;
            var written = Bytes(command);
            using (var stream = new MemoryStream(written))
                Assert.Equal(42, Extensible.GetValue<int>(Serializer.Deserialize<Command>(stream), 6));
        }

        /// <summary>
        /// A oneof-style request carries only the member that was set; the others read back as
        /// null. Repeated ints keep their order.
        /// </summary>
        [Fact]
        public void RequestResponseAndDataCollectionKeepEveryValue()
        {
            var request = new Request { InitRequest = new InitRequest { State = new byte[] { 1, 2, 3 } } };
            var readRequest = RoundTrip(request);
            Assert.Equal(new byte[] { 1, 2, 3 }, readRequest.InitRequest.State);
            Assert.Null(readRequest.ResetRequest);

            var ids = new GetRandomUserIds();
            ids.IgnorePlayerIds.AddRange(new[] { 5, 9 });
            Assert.Equal(new[] { 5, 9 }, RoundTrip(new Request { GetRandomUserIds = ids }).GetRandomUserIds.IgnorePlayerIds);

            var response = RoundTrip(new Response { ResponseCode = ResponseCode.WrongVersion, PlayerId = 42 });
            Assert.Equal((ResponseCode.WrongVersion, 42), (response.ResponseCode, response.PlayerId));
            // An empty Response writes no code, so the reader falls back to the enum's zero value,
            // which must be Ok.
            Assert.Equal(ResponseCode.Ok, RoundTrip(new Response()).ResponseCode);

            var answer = new GetRandomUserIdsResponse();
            answer.UserIds.AddRange(new[] { 7, 11 });
            // DataCollection carries its inner message only as raw bytes. The reader must know
            // which type to deserialize them as, as done just below.
            var collection = RoundTrip(new DataCollection { Data = Bytes(answer) });
            using (var stream = new MemoryStream(collection.Data))
                Assert.Equal(new[] { 7, 11 }, Serializer.Deserialize<GetRandomUserIdsResponse>(stream).UserIds);
        }

        /// <summary>
        /// The hand-built bytes must deserialize into these enum members and serialize back byte
        /// for byte. Renumbering an enum member, changing a tag, or switching the repeated event
        /// types to packed encoding (one length-delimited field instead of two varint fields under
        /// tag 39) would break this test.
        /// </summary>
        [Fact]
        public void ProfileWithFirstCommitEnumNumbersReadsBackUnchanged()
        {
            // A profile as the first commit's contracts wrote it, field by field in tag order:
            // an opened CounterAttackMastered (31), Character Man (0), a Passed (3) level, a
            // WeaponZoom (5) part, tutorial mask FirstFight | LeaderboardsTutor, and the event
            // types TutorialIntro (22) and Cup (13).
            var profile = Concat(
                Field(1, Concat(Field(1, 31), Field(2, 1))),
                Field(2, 0),
                Field(3, Field(9, 3)),
                Field(12, Field(1, 5)),
                Field(30, 128 | 33554432),
                Field(39, 22), Field(39, 13));

            SportsmanState state;
            using (var stream = new MemoryStream(profile))
                state = Serializer.Deserialize<SportsmanState>(stream);

            var action = Assert.Single(state.OpenedActions);
            Assert.Equal((BattleActionType.CounterAttackMastered, true), (action.Type, action.IsActivated));
            Assert.Equal(PlayerChar.Man, state.Character);
            Assert.Equal(EventState.Passed, Assert.Single(state.Levels).EventState);
            Assert.Equal(CustomizationPart.CustomizationPartWeaponZoom, Assert.Single(state.Customization).Part);
            Assert.Equal((int)(TutorialFlags.FirstFight | TutorialFlags.LeaderboardsTutor), state.TutorialSteps);
            Assert.Equal(new[] { CampaignEventType.CampaignEventTypeTutorialIntro, CampaignEventType.CampaignEventTypeCup }, state.EventTypes);
            // Byte equality also requires the fields to be written in ascending tag order, which
            // is how the profile lists them.
            Assert.Equal(profile, Bytes(state));
        }

        /// <summary>
        /// Encodes a base-128 varint: seven bits per byte, lowest group first, with the high bit
        /// set on every byte but the last. For example, 300 becomes 172 (44 | 128) then 2, and the
        /// tag-30 key 240 becomes 240 then 1.
        /// </summary>
        private static byte[] Varint(long value)
        {
            var bytes = new System.Collections.Generic.List<byte>();
            for (; value > 127; value >>= 7)
                bytes.Add((byte)(value & 127 | 128));
            bytes.Add((byte)value);
            return bytes.ToArray();
        }

        /// <summary>
        /// Writes a key with wire type 0, then the value as a varint. Field(2, 0) is therefore the
        /// two bytes 16 and 0.
        /// </summary>
        private static byte[] Field(int tag, long value)
        {
            return Concat(Varint(tag << 3), Varint(value));
        }

        /// <summary>
        /// Writes a key with wire type 2 (length-delimited), then the length and the bytes of the
        /// nested message. Field(3, Field(9, 3)) gives 26, 2, 72, 3.
        /// </summary>
        private static byte[] Field(int tag, byte[] message)
        {
            return Concat(Varint(tag << 3 | 2), Varint(message.Length), message);
        }

        /// <summary>
        /// Flattens the parts, in order, into one array.
        /// </summary>
        private static byte[] Concat(params byte[][] parts)
        {
            return System.Linq.Enumerable.ToArray(System.Linq.Enumerable.SelectMany(parts, part => part));
        }
    }
}
