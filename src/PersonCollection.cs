/*
 * Sample data: an observable list filled in its constructor with twenty Person objects whose names
 * come from ResourceStrings, so each one also gets its own Id, rating and task counts.
 */
using System.Collections.ObjectModel;

namespace App
{
    public sealed class PersonCollection : ObservableCollection<Person>
{
    public PersonCollection()
    {
        // Each Person constructor validates its name, so a resource string failing the name rule
        // throws here and the collection is never built.
        this.Add(new Person(ResourceStrings.ReadString(19681)));
        this.Add(new Person(ResourceStrings.ReadString(19690)));
        this.Add(new Person(ResourceStrings.ReadString(19699)));
        this.Add(new Person(ResourceStrings.ReadString(19708)));
        this.Add(new Person(ResourceStrings.ReadString(19721)));
        this.Add(new Person(ResourceStrings.ReadString(19734)));
        this.Add(new Person(ResourceStrings.ReadString(19741)));
        this.Add(new Person(ResourceStrings.ReadString(19752)));
        this.Add(new Person(ResourceStrings.ReadString(19763)));
        this.Add(new Person(ResourceStrings.ReadString(19776)));
        this.Add(new Person(ResourceStrings.ReadString(19791)));
        this.Add(new Person(ResourceStrings.ReadString(19802)));
        this.Add(new Person(ResourceStrings.ReadString(19813)));
        this.Add(new Person(ResourceStrings.ReadString(19824)));
        this.Add(new Person(ResourceStrings.ReadString(19833)));
        this.Add(new Person(ResourceStrings.ReadString(19846)));
        this.Add(new Person(ResourceStrings.ReadString(19859)));
        this.Add(new Person(ResourceStrings.ReadString(19876)));
        // This repeats the resource index of the first entry, so two people share a name but have
        // distinct Ids.
        this.Add(new Person(ResourceStrings.ReadString(19681)));
        this.Add(new Person(ResourceStrings.ReadString(19887)));
    }
}
}
