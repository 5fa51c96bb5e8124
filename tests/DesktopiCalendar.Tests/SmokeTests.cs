using Xunit;
namespace DesktopiCalendar.Tests { public class SmokeTests { [Fact] public void Runs() { Assert.True(true); } } }
