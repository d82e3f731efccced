/*
 * Models a subject with a name, short name, points and tags; its Id wraps a string and starts as a
 * new GUID's text. Tags come from comma-separated names, and the dictionary overload lets callers
 * share existing Tag objects.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace BloodOrange
{
    public record PersonName(string Name, string FirstName, string Surname, string ShortName);

    public class Subject
    {
        /// <summary>
        /// Only Name and ShortName are copied; FirstName and Surname of the PersonName are not
        /// kept.
        /// </summary>
        public Subject(PersonName name, int points, IEnumerable<Tag> tags)
        {
            Name = name.Name;
            ShortName = name.ShortName;
            Points = points;
            Tags = tags;
        }

        public Identifier Id { get; set; } = Guid.NewGuid();
        public string Name { get; set; }
        public string ShortName { get; set; }

        public int Points { get; set; }

        public IEnumerable<Tag> Tags { get; set; } = Enumerable.Empty<Tag>();

        public class Identifier
        {
            readonly string id;
            public Identifier(string id) => this.id = id;

            /// <summary>
            /// Both conversions let Id be assigned a Guid or a string directly.
            /// </summary>
            public static implicit operator Identifier(Guid id) => new Identifier(id.ToString());
            public static implicit operator Identifier(string id) => new Identifier(id);

            public override string ToString() => id;
        }

    }
    public class Tag
    {
        /// <summary>
        /// "a,,b" gives two tags; names are not trimmed, so " b" keeps its space.
        /// </summary>
        public static IEnumerable<Tag> From(string tagNames) => tagNames.Split(",", StringSplitOptions.RemoveEmptyEntries).Select(x => new Tag { Name = x }).ToArray();

        /// <summary>
        /// A name already in tags gives back the stored Tag; the others are made as above.
        /// </summary>
        public static IEnumerable<Tag> From(string tagNames, IDictionary<string, Tag> tags) => From(tagNames).Select(x => tags.TryGetValue(x.Name, out var tag) ? tag : x).ToArray();

        public static Tag Empty { get; } = new Tag();

        public string Name { get; set; }
    }

}
