/*
 * Fills SubjectsState with a fixed set of classes of random sample pupils when an
 * AddSampleDataAction is dispatched. Handle calls AddGrade once per class, AddGrade calls Add once
 * per pupil, and the two Add overloads build a Subject, give it a fresh Guid and store it. Names
 * and starting points come from one static Random seeded with 42, so a fresh process yields the
 * same sequence, while a second dispatch in the same process continues that sequence instead of
 * repeating it.
 */
using BlazorState;
using MediatR;
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace BloodOrange.Web.App.Features.Subjects
{
  public record AddSampleDataAction : IAction
  {
  }

  public class AddSampleDataHandler : ActionHandler<AddSampleDataAction>
  {
    /// <summary>
    /// GetRandomName picks from this array and from surnames with independent uniform indexes, so
    /// any first name can pair with any surname.
    /// </summary>
    private readonly string[] firstNames = {"Albert","Angela","Bertram","Beathe","Chritian","Christine","Dennis","Denisa","Erik","Emilia","Frederik","Franziska","Gustav","Gerlinde","Hans","Hermine","Immanuel","Irene","Jochen","Jolanda","Karl","Kathrin","Ludwig","Luise","Martin","Michaela","Norbert","Nina","Orlando","Osalinde","Peter","Petra","Quentin","Quintuselle","Robert","Ramona","Steffen","Sabine","Tjolf","Tina","Ulf","Ursula","Volker","Vera","Werner,","W.,","Xaver","Xantipper","Yori,","Yolanda,", "Zypress", "Zelda"};
    private readonly string[] surnames = {"Angelheimer","Arbeitstier","Böhmerfrau","Baumschneider","Christopherus","Christ","Dönerbauer","Dollenhauer","Eriksson","Eberjäger","Frunzelheimer","Ferdinand","Gastgeber","Gorgonzola","Hohenzollern","Hase","Iregendwas","Iregendwer","Jagdhütte","Jorginzon","Klausenthal","Käsbauer","Lammbock","Ludwigs","Möwenspick","Müller","Nörten-Hardenberger","Norbinowski","Olken","Orlowsi","Puninsie","Puristika","Qualomfski","Quallenbert","Roslowski","Rosalinde","Strebert","Strassenmann","Talisman","Teubert","Urbaczekowski","Ulfonski","Vahlstedt","Von-der-Borgen","Wolkan,","Willi,","Xalander","Xor","Yrgendwer,", "Yphos,","Zerspaner","Zoo-O-loge"};

    public AddSampleDataHandler(IStore store) : base(store)
    {
    }

    private SubjectsState state => Store.GetState<SubjectsState>();

    public override Task<Unit> Handle(AddSampleDataAction action, CancellationToken cancellationToken)
    {
      // The counts add up to 321 subjects: 86 for each four-group grade (20+21+22+23) and 63 for
      // grade 3. Every subject gets a new Guid key, so dispatching the action again adds another
      // full set rather than replacing the first.
      AddGrade(1, "a", 20, "Herr Meier", 20);
      AddGrade(1, "b", 20, "Frau Meier", 21);
      AddGrade(1, "c", 20, "Herr Schulz", 22);
      AddGrade(1, "d", 20, "Frau Schulze", 23);

      AddGrade(2, "a", 19, "Herr Schmitt", 20);
      AddGrade(2, "b", 19, "Frau Schmitt", 21);
      AddGrade(2, "c", 19, "Herr Schmidt", 22);
      AddGrade(2, "d", 19, "Frau Schmied", 23);

      AddGrade(3, "a", 18, "Herr Mueller", 20);
      AddGrade(3, "b", 18, "Frau Mueller", 21);
      AddGrade(3, "c", 18, "Herr Müller", 22);

      AddGrade(4, "a", 17, "Herr Koehler", 20);
      AddGrade(4, "b", 17, "Frau Koehler", 21);
      AddGrade(4, "c", 17, "Herr Köhler", 22);
      AddGrade(4, "d", 17, "Frau Köhla", 23);

      return Unit.Task;
    }

    /// <summary>
    /// Each pupil gets a newly drawn name, so names can repeat within or across classes. A
    /// pupilCount of zero adds nothing, and a negative one makes Enumerable.Range throw.
    /// </summary>
    private void AddGrade(int grade, string group, int vintage, string tutor, int pupilCount)
    {
      foreach (var _ in Enumerable.Range(0, pupilCount))
      {
        Add(GetRandomName(), grade, group, vintage, tutor);
      }
    }

    private void Add(PersonName name, int grade, string gradeGroup, int vintage, string tutor)
    {
      // For grade 1, group "a" and vintage 20 the tag text starts "1a, Klasse:1, Jahrgang:20,
      // tutor:" followed by the tutor, and Tag.From turns it into the subject's tags.
      Add(new Subject(name, RandomPoints(), Tag.From($"{grade}{gradeGroup}, Klasse:{grade}, Jahrgang:{vintage}, tutor:{tutor}")));
    }

    private void Add(Subject s)
    {
      // The Id has to be set before state.Add, because SubjectsState keys its dictionary by
      // Id.ToString().
      s.Id = Guid.NewGuid();
      state.Add(s);
    }

    static Random random = new(42);

    /// <summary>
    /// The upper bound of Next is exclusive, so starting points fall in the range -3 to 2.
    /// </summary>
    int RandomPoints() => random.Next(-3, 3);

    PersonName GetRandomName()
    {
      var firstName = firstNames[random.Next(0, firstNames.Length)];

      var surname = surnames[random.Next(0, surnames.Length)];

      // The short name is the first name, a space, and the surname's first character followed by a
      // period.
      return new PersonName($"{firstName} {surname}", firstName, surname, $"{firstName} {surname.First()}.");
    }
  }
}
