/*
 * Checks the domain rules away from the UI. The name test resolves the mediator and store from
 * Program's registrations, sends an action and reads the stored subject. The tag and colour tests
 * call Tag.From, ColorMap and RangeMapper directly.
 */
using BlazorState;
using BloodOrange.Web.App;
using BloodOrange.Web.App.Features.Subjects;
using MediatR;
using Microsoft.Extensions.DependencyInjection;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xunit;

namespace BloodOrange.Web.App.Tests
{
  public class NameRuleTests
  {
    [Theory]
    [InlineData("Eva Nörten-Hardenberger", "Eva N.-H.")]
    [InlineData("Anna", "Anna")]
    public async Task AddSubjectMakesTheShortName(string name, string shortName)
    {
      var services = new ServiceCollection();
      // These are the registrations the app uses, so the real handler and store run here.
      Program.ConfigureServices(services);
      var provider = services.BuildServiceProvider();

      // The tags argument is left out, so the subject is added without tags.
      await provider.GetRequiredService<IMediator>().Send(new AddSubjectAction(name));

      // Single fails the test if the action stored no subject or more than one.
      var subject = provider.GetRequiredService<IStore>().GetState<SubjectsState>().Subjects.Values.Single();
      Assert.Equal(name, subject.Name);
      Assert.Equal(shortName, subject.ShortName);
    }
  }

  public class TagRuleTests
  {
    [Fact]
    public void FromGivesStoredTagsAndDropsEmptyEntries()
    {
      var chor = new Tag { Name = "Chor" };

      // The empty middle entry yields no tag, "Chor" is found in the dictionary and returned as
      // that same instance, and "4a" is not in it, so it comes back as a new tag.
      var tags = Tag.From("Chor,,4a", new Dictionary<string, Tag> { ["Chor"] = chor }).ToArray();

      Assert.Equal(2, tags.Length);
      Assert.Same(chor, tags[0]);
      Assert.Equal("4a", tags[1].Name);
    }
  }

  public class ColorRuleTests
  {
    [Fact]
    public void ScoresOutsideTheRangeClampToTheEndColours()
    {
      var map = new ColorMap(-10, 10);

      // -11 lies below the -10 end of the range and 50 above the 10 end, so each takes the colour
      // of its end.
      Assert.Equal("#FE3030", map.GetColorAt(-11).AsHexHtml());
      Assert.Equal("#007F0F", map.GetColorAt(50).AsHexHtml());
    }

    [Fact]
    public void RangeMapperTruncatesTowardZero()
    {
      // -25 maps to -2.5, which truncates to -2 where flooring would give -3.
      Assert.Equal(-2, new RangeMapper(-10, 10, -100, 100).FromSource(-25));
    }
  }
}
