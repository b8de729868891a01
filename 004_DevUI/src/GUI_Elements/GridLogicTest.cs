/*
 * Benchmarks a grid binding with generated data: LargeData opens a GridView in a test form with a
 * callback that builds a TestGridLogic over it and times pushing 200, 500 and 1000 rows.
 * TestGridLogic fills an AccessMatrix from a counting getter, defines one text column per index
 * that reads the matrix, and reports failed reads through Errors.
 */
using DevUI.Formating;
using DevUI.Testing;
using System.Runtime.CompilerServices;
using System.Reactive.Subjects;
using NorleRo.Classes;
using NorleRo.Interfaces;
using NorleRo.Testing;
using NorleRo.Types;
using static DevUI.GUI_Elements.TestGridLogic;

namespace DevUI.GUI_Elements {
    public static class GridLogicTests {
        public static void LargeData(int columns) {
            Action<IGridView> test = (grid) => {
                var system = new TestGridLogic(grid, columns, new TestGridLogic.Dependencies() {
                    Definition = new DataGridDefinition(),
                    Binding = (a, def) => new DataGridBinding(a, def) { NonMutable = true },
                }) ;
                Benchmark.Messure(() => system.DisplayRows(200));
                Benchmark.Messure(() => system.DisplayRows(500));
                Benchmark.Messure(() => system.DisplayRows(1000));
            };
            // The cast turns the method group into a delegate, so start can pass its method name
            // to the test form.
            start((Action<int>)LargeData, test);
        }
        static void start(Delegate call, Action<IGridView> testCase) {
            Testing.TestForms.Show(new GridView(), (GridView g) => testCase.Invoke(g), call.Method.Name);
        }
      
    }
    class TestGridLogic {
        AccessMatrix<FormatedString> values;
        Dependencies constructors = new Dependencies();
        Dictionary<int, GridColumnDefinition> columns = new Dictionary<int, GridColumnDefinition>();
        Subject<Error> errors = new Subject<Error>();
        DataGridBinding binding;

        public IObservable<Error> Errors => errors;

        public TestGridLogic(IGridView grid, int Columns, Dependencies dependencies=null) {
            if (dependencies != null) constructors = dependencies;
            {
                // The counter is captured by the getter, so each call yields the next string:
                // Value 0, Value 1, and so on.
                int i = 0;
                values = new(new Getter<FormatedString>(() => $"Value {i++}"), Columns);
            }
            binding = defineGrid(grid, Columns);
        }

        TextProvider<int> getValue(int x) => new TextProvider<int>((y) => {
            // On a failed read of cell (x, y) it emits GUI_InvalidValueAccess and returns an empty
            // string, so drawing goes on.
            if (!values.TryGet(x,y,out var property)) {
                errors.OnNext(Error.GUI_InvalidValueAccess);
                return "";
            }
            else return property.Value;
        }) ;
        DataGridBinding defineGrid(IGridView grid, int amountColumns) {
            var definition = constructors.Definition;
            for (int i = 0; i < amountColumns; i++) {
                var column = definition.AddColumn($"Page {i}", getValue(i));
                columns.Add(i, column);
            }
            return constructors.Binding(grid, definition);
        }

        public void DisplayRows(int count) {
            {
                // Items are IDs 1 through count + 1, so for count 200 the target is 201; Add runs
                // when the matrix holds no more entries than that.
                var target = count + 1;
                if (values.Count <= target) values.Add(target);
            }
            var items = Enumerable.Range(1, count + 1).AsSelection().AsIDObjects();
            binding.Push(items);
        }
        public enum Error { GUI_InvalidValueAccess }

        public record class Dependencies {
            public DataGridDefinition Definition { get; init; } = new();
            public Func<IGridView, DataGridDefinition, DataGridBinding> Binding { get; init; } = (grid, def) => new DataGridBinding(grid, def);
        }
    }
}
