/*
 * A bindable person record: each setter stores its value and raises PropertyChanged with a name
 * read from ResourceStrings. Only the Name setter runs validation, so the attributes on the other
 * properties apply only where some caller validates them. The constructor sets Name, creates a new
 * Id, and seeds a Random from one character of that Id to pick the rating and both task counts.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace App
{
    public sealed class Person : INotifyPropertyChanged
{
    private Guid id;
    private int completedTasks;
    private int activeTasks;
    private double rating;
    private string name = "";

    public Person(string name)
    {
        this.Name = name;
        this.Id = Guid.NewGuid();
        // char.GetNumericValue yields 0 to 9 for a digit and -1 for a hex letter or hyphen, so a
        // '7' at the chosen index seeds 7 and a 'c' seeds -1; the seed has at most 11 values, and
        // equal seeds give equal figures.
        Random random = new Random((int) char.GetNumericValue(this.Id.ToString(), Constants.ReadInt32(14002)));
        this.Rating = Math.Round(random.NextDouble(), Constants.ReadInt32(14006));
        // The upper bound passed to Next is exclusive.
        this.ActiveTasks = random.Next(Constants.ReadInt32(14010), Constants.ReadInt32(14014));
        this.CompletedTasks = random.Next(Constants.ReadInt32(14018), Constants.ReadInt32(14022));
    }

    [Display(AutoGenerateField = false)]
    public Guid Id
    {
        get
        {
            return this.id;
        }
        set
        {
            this.id = value;
            this.OnPropertyChanged(ResourceStrings.ReadString(19611));
        }
    }

    [Display(Name = "First name")]
    [Required(ErrorMessage = "Enter name!", AllowEmptyStrings = false)]
    [RegularExpression("^[a-zA-Z''-'\\s]{1,40}$", ErrorMessage = "Numbers and special characters are not allowed in the name.")]
    public string Name
    {
        get
        {
            return this.name;
        }
        set
        {
            string candidate = value;
            ValidationContext context = new ValidationContext(this, null, null);
            context.MemberName = ResourceStrings.ReadString(1359);
            // ValidateProperty throws a ValidationException for a value failing the Required or
            // RegularExpression rule before the field changes, so a rejected name keeps the old
            // value and raises no event; from the constructor the throw aborts construction.
            Validator.ValidateProperty(candidate, context);
            this.name = value;
            this.OnPropertyChanged(ResourceStrings.ReadString(1359));
        }
    }

    [Display(Name = "Completed tasks")]
    public int CompletedTasks
    {
        get
        {
            return this.completedTasks;
        }
        set
        {
            this.completedTasks = value;
            this.OnPropertyChanged(ResourceStrings.ReadString(19616));
        }
    }

    [Display(Name = "Active tasks")]
    public int ActiveTasks
    {
        get
        {
            return this.activeTasks;
        }
        set
        {
            this.activeTasks = value;
            this.OnPropertyChanged(ResourceStrings.ReadString(19645));
        }
    }

    [Required(ErrorMessage = "Enter rating!", AllowEmptyStrings = false)]
    [Display(Name = "Rating", Description = "Rating of person")]
    [Range(0.0, 1.0, ErrorMessage = "Must be between 0 and 1!")]
    public double Rating
    {
        get
        {
            return this.rating;
        }
        set
        {
            this.rating = value;
            this.OnPropertyChanged(ResourceStrings.ReadString(19668));
        }
    }

    private void OnPropertyChanged(string propertyName)
    {
        if (this.PropertyChanged != null)
            this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
    }

    public event PropertyChangedEventHandler PropertyChanged;
}
}
