/*
 * Enables a button only while every attached validation passes, and shows the failure messages in
 * an info field. Each validation is an ICanChange of ValidationResult, and every change re-runs
 * Evaluate, which gathers the messages of failing results. The static extensions build such
 * sources from text boxes and checkbox-guarded text fields, using number and date checks. Validate
 * creates the aggregator, lets the caller attach rules, evaluates once and returns it as the
 * disposable that ends the subscriptions.
 */
using NorleRo.Classes;
using NorleRo.CleanUp;
using NorleRo.Parsers;
using NorleRo.Reactive;

namespace DevUI.WinForms;

public record FeedbackButton(IButton Button, ITextField Info);

public class FeedbackButtonValidation : DisposableObject {
    readonly FeedbackButton _button;

    List<ICanChange<ValidationResult>> resultVector = new List<ICanChange<ValidationResult>>();


    public FeedbackButtonValidation(FeedbackButton button) {
        _button = button;
    }

    public FeedbackButtonValidation AddValidation(ICanChange<ValidationResult> validation) {
        resultVector.Add(validation);

        // DisposeWith ties each subscription to this object, so disposing it stops re-evaluation.
        validation.Changed.Subscribe(Evaluate).DisposeWith(this);

        return this;
    }

    /// <summary>
    /// Recomputed on every read, so Evaluate always sees each source's current Value.
    /// </summary>
    IEnumerable<string> errors => resultVector.Where(r => !r.Value.Success).Select(r => r.Value.Message);

    public void Evaluate() {
        var error = errors.ToArray();

        _button.Button.IsEnabled = error.Length == 0;

        _button.Info.Set(error);
    }
}

public static class FeedBackButtonExtensions {

    delegate Validation<string> validationDelegate(string FieldName, bool Required = true);

    /// <summary>
    /// Empty input passes only when the field is optional; otherwise any text int.TryParse accepts
    /// passes. For example, "42" passes and "4.2" gives "Age must be a number".
    /// </summary>
    static validationDelegate numberValidation => (FieldName, Required) => new Validation<string>(input => {
        if (input == "") return Required ? FieldName + " can not be empty" : true;

        if (int.TryParse(input, out _)) return true;
        else return FieldName + " must be a number";
    });

    static validationDelegate dateValidation => (FieldName, Required) => new Validation<string>(input => {
        if (input == "") return Required ? FieldName + " can not be empty" : true;

        var parsed = input.ParseDate();
        if (parsed is null || !parsed.HasValue) return FieldName + " not recognized";

        return true;
    });


    public static FeedbackButtonValidation ValidateNumber(this FeedbackButtonValidation self, ITextBox textbox, string FieldName, bool Required = true) => self.ValidateTextbox(textbox, numberValidation(FieldName, Required));
    public static FeedbackButtonValidation ValidateDate(this FeedbackButtonValidation self, ITextBox textbox, string FieldName, bool Required = true) => self.ValidateTextbox(textbox, dateValidation(FieldName, Required));

    public static FeedbackButtonValidation ValidateNumber(this FeedbackButtonValidation self, ITextCheckbox textbox, string FieldName, bool Required = true) => self.ValidateTextCheckbox(textbox, numberValidation(FieldName, Required));
    public static FeedbackButtonValidation ValidateDate(this FeedbackButtonValidation self, ITextCheckbox textbox, string FieldName, bool Required = true) => self.ValidateTextCheckbox(textbox, dateValidation(FieldName, Required));


    public static FeedbackButtonValidation ValidateTextCheckbox(this FeedbackButtonValidation self, ITextCheckbox textbox, Validation<string> textValidation) {
        // When the checkbox is unchecked, the field counts as valid whatever its text.
        Getter<ValidationResult> validation = () => 
            textbox.IsChecked ? textValidation(textbox.Input.Caption) : true;

        // Re-evaluates on a change to either the checkbox or its text input.
        Subscription eventMechanism = notify => Disposables.Collect([
            textbox.Subscribe(_ => notify()),
            textbox.Input.Subscribe(_ => notify()),
        ]);

        return self.AddValidation(new TransitiveChangable<ValidationResult>(eventMechanism, validation));
    }


    public static FeedbackButtonValidation ValidateTextbox(
        this FeedbackButtonValidation self,
        ITextBox textbox,
        Validation<string> textValidation) {

        return self.AddValidation(textbox.Input.AsChangable(() => textValidation(textbox.Caption)));
    }


    public static IDisposable Validate(this FeedbackButton self, Action<FeedbackButtonValidation> operand) {
        var validation = new FeedbackButtonValidation(self);
        operand(validation);
        // Evaluates once after the rules are attached, so the button starts in the right state
        // before any input changes.
        validation.Evaluate();
        return validation;
    }

    public static FeedbackButton AsFeedbackButton(this IButton self, ITextField info) => new(self, info);
}
