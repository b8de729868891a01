using System;
using System.Collections.Generic;
using System.Linq;
using Serilog;
using DallaDex.AppInstaller.GitPackages;
using NorleRo;
using NorleRo.FileSystem;
using NorleRo.Linq;
using NorleRo.Parsers;

namespace DallaDex.AppInstaller.GitPackages;

public class TokenRepositoryFile : SettingsFile
{
	public List<GitPackages.Repository> Repositories = new();

	public static bool TryRead(FilePath path, out TokenRepositoryFile file)
	{
		if(new parser().TryOpen(path, out var repos))
		{
			file = new TokenRepositoryFile { Repositories = repos };
			return true;
		}

		file = null;
		return false;
	}

	private class parser : FileConsumer<List<GitPackages.Repository>>
	{
		protected override IEnumerable<string> Enumerate(IEnumerable<string> input)
		{
			var opened = false;
			foreach(var line in input)
			{
				var txt = line.Trim();
				if(txt.StartsWith("/*"))
				{
					opened = true;
					continue;
				}
				if(txt.StartsWith("*/"))
				{
					opened = false;
					continue;
				}
				if(!opened && !txt.Empty())
					yield return txt;
			}
		}

		private enum stage
		{
			Name,
			Deploy,
			Delete
		}
		/// <summary>
		/// Each entry is "app: 42" (Name stage, integer required), then a line whose name contains
		/// "deploy" (Token), then an optional line containing "delete" (DeleteToken). Assignment
		/// lines that do not fit the current stage are consumed and ignored without changing stage.
		/// </summary>
		protected override bool TryConsume(ITextEnumerator input, out List<GitPackages.Repository> match)
		{
			match = new();

			var currentStage = stage.Name;
			var current = new GitPackages.Repository();
			while(input.Any())
				if(!input.TrySplitAssignment(":", out var variable, out var value))
					input = input.ConsumeLine();
				else
				{
					// A name line whose value is not an integer, such as "app: x", is skipped, and
					// parsing keeps waiting for a valid name line.
					if(currentStage == stage.Name && int.TryParse(value, out var projectID))
					{
						currentStage = stage.Deploy;
						current.Name = variable.Trim();
						current.ProjectID = projectID;
					}
					else if(currentStage == stage.Deploy && variable.Contains("deploy", StringComparison.OrdinalIgnoreCase))
					{
						currentStage = stage.Delete;
						current.Token = value.Trim();
					}
					else if(currentStage == stage.Delete)
					{
						currentStage = stage.Name;
						if(variable.Contains("delete", StringComparison.OrdinalIgnoreCase))
						{
							current.DeleteToken = value.Trim();
							match.Add(current);
							current = new GitPackages.Repository();
						}
						else
						{
							// When the line after deploy is not a delete line, the entry is stored
							// without a DeleteToken and the line is not consumed, so it is read
							// again as a possible name line.
							match.Add(current);
							current = new GitPackages.Repository();
							continue;
						}
					}
					input = input.ConsumeLine();
				}

			// An entry that ended after its deploy line at end of input is still kept; one that
			// has a name but no deploy line is dropped.
			if(currentStage == stage.Delete)
				match.Add(current);

			// Always reports success, even when no entry was found.
			return true;
		}

	}

	public void Save(FilePath path)
	{
		InvokeSaveHandlers();

		string[] content = [
			"""
			  /*
			    This is a generated resource file where gitlab access tokens may be stored
			    
			    usage: a list of following entries 

			    name: projectID
			    deploy: efoi-woigwhq (r/w package deploy token)
			    delete: fgeai-wegwo0hq (api maintainer token)


			    note: name is not important

			  */
			""",
			"\n\n", string.Join("\n\n", Repositories.Select( repo =>
			{
				var repositoryString = $"{repo.Name}: {repo.ProjectID}\ndeploy: {repo.Token}\n";

				// The delete line is written only when a DeleteToken exists, matching the parser's
				// optional third stage; entries are separated by a blank line.
				if(repo.DeleteToken is not null)
					repositoryString += $"delete: {repo.DeleteToken}\n";
				return repositoryString;
			}))
		];
		path.WriteFile(content);
	}

}
