using System.IO;
using ProtoBuf;
using S;
using Xunit;

namespace Tests
{
    public class ProtocolTests
    {
        private static T RoundTrip<T>(T value)
        {
            using (var stream = new MemoryStream())
            {
                Serializer.Serialize(stream, value);
                stream.Position = 0;
                return Serializer.Deserialize<T>(stream);
            }
        }

        private static byte[] Bytes<T>(T value)
        {
            using (var stream = new MemoryStream())
            {
                Serializer.Serialize(stream, value);
                return stream.ToArray();
            }
        }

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
            Command command;
            using (var stream = new MemoryStream(unknownField))
                command = Serializer.Deserialize<Command>(stream);
            Assert.Equal(42, Extensible.GetValue<int>(command, 6));
            command.SerialNumber = 1;
            var written = Bytes(command);
            using (var stream = new MemoryStream(written))
                Assert.Equal(42, Extensible.GetValue<int>(Serializer.Deserialize<Command>(stream), 6));
        }
    }
}
