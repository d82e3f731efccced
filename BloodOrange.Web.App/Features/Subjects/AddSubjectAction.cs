/*
 * Turns a free-text full name and a tag list into a Subject and adds it to SubjectsState.
 * HandleCore splits the name on spaces, takes the last part as the surname and joins the rest as
 * the first name. It then registers the tags in TagState and builds a short name, and Handle
 * stores the result. HandleCore never touches SubjectsState, so calling it alone builds a subject
 * without storing it, although the tags are still added to TagState.
 */
using System;
using BlazorState;
using MediatR;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace BloodOrange.Web.App.Features.Subjects
{
  public record AddSubjectAction(string Name, string TagNames = "") : IAction
  {
    public class Handler : ActionHandler<AddSubjectAction>
    {
      public Handler(IStore store) : base(store)
      {
      }

      SubjectsState subjectsState => Store.GetState<SubjectsState>();
      TagState tagState => Store.GetState<TagState>();

      internal async Task<Subject> HandleCore(AddSubjectAction action, CancellationToken cancellationToken = default)
      {
        await Task.CompletedTask;

        // RemoveEmptyEntries makes repeated or edge spaces harmless, so "a  b c " gives three
        // parts.
        var nameParts = action.Name.Split(" ", StringSplitOptions.RemoveEmptyEntries);
        var firstName = GetFirstName(nameParts);
        var surname = GetSurname(nameParts);

        var tags = tagState.AddRange(action.TagNames);

        var surnameForShortname = GetHyphenatedFirstLetter(surname);
        // Trim handles a one-word name, whose surname is empty: "Anna" gives "Anna". "Anna Maria
        // Lang-Hof" gives "Anna Maria L.-H.".
        var shortName = $"{firstName} {surnameForShortname}".Trim();

        // Points start at 0. The Id is left unset here.
        return new Subject(
          new PersonName(action.Name, firstName, surname, shortName),
          0,
          tags);
      }

      public override async Task<Unit> Handle(AddSubjectAction action, CancellationToken cancellationToken)
      {
        var subject = await HandleCore(action, cancellationToken);
        subjectsState.Add(subject);
        return Unit.Value;
      }

      /// <summary>
      /// A single part becomes the first name, and an empty name gives "".
      /// </summary>
      internal static string GetFirstName(string[] nameParts) =>
        nameParts.Length > 1
        ? string.Join(" ", nameParts.Take(nameParts.Length - 1))
        : nameParts.FirstOrDefault() ?? "";

      internal static string GetSurname(string[] nameParts) =>
        nameParts.Length > 1
        ? nameParts.LastOrDefault()
        : "";

      internal static string GetHyphenatedFirstLetter(string surname)
      {
        // Empty segments from doubled or edge hyphens are dropped, so every remaining part has a
        // first character for First().
        var surnameParts = surname.Split("-", StringSplitOptions.RemoveEmptyEntries);
        var shortSurnames = surnameParts.Select(x => $"{x.First()}.");
        return string.Join("-", shortSurnames);
      }
    }
  }
}
